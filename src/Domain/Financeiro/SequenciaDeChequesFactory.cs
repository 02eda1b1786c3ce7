/*
 * Expands a SequenciaDeChequesDTO into a SequenciaDeChequesBO with one cheque per number from
 * NumeroInicial to NumeroFinal inclusive, each marked "Não emitido". For example, 101 to 103 gives
 * three cheques, and a final number below the initial one gives none.
 */
using DataTransfer.DTO;

namespace Domain.Financeiro
{
    public class SequenciaDeChequesFactory
    {
        public SequenciaDeChequesBO CriaSequencia(SequenciaDeChequesDTO sequenciaDTO)
        {
            var sequencia = new SequenciaDeChequesBO();
            sequencia.DataDeRegistro = sequenciaDTO.DataDeRegistro;
            sequencia.IdContaCorrente = sequenciaDTO.IdContaCorrente;
            sequencia.NumeroInicial = sequenciaDTO.NumeroInicial;
            sequencia.NumeroFinal = sequenciaDTO.NumeroFinal;
            for (int n = sequencia.NumeroInicial; n <= sequencia.NumeroFinal; n++)
            {
                var cheque = new ChequeBO();
                sequencia.AdicionaCheque(cheque);
                // IdSequencia takes whatever value sequencia.Id holds at this moment.
                cheque.IdSequencia = sequencia.Id;
                cheque.Numero = n;
                cheque.Situacao = @"Não emitido";
            }
            return sequencia;
        }
    }
}
