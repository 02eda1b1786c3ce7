/*
 * Cheque number range for an account; 1001 to 1003 yields three cheques.
 */
using System;

namespace DataTransfer.DTO
{
    public class SequenciaDeChequesDTO
    {
        public DateTime DataDeRegistro { get; set; }
        public int IdContaCorrente { get; set; }
        public int NumeroInicial { get; set; }
        public int NumeroFinal { get; set; }
    }
}
