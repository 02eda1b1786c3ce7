/*
 * A total value and its installment count, with the list of numbered installments and the value of
 * each.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ParcelamentoDTO
    {
        public decimal ValorTotal { get; set; }
        public int NumeroDeParcelas { get; set; }
        public List<Parcela> Parcelas { get; set; }

        public class Parcela
        {
            public int Numero { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
