/*
 * Flat data for one credit on a receivable: the ids of its lançamento, partida and account, an
 * optional rural property, history text and amount.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CreditoDeContaAReceberDTO
    {
        public int IdLancamento { get; set; }
        public int IdPartida { get; set; }
        public int IdContaContabil { get; set; }
        public int? IdImovelRural { get; set; }
        public string Historico { get; set; }
        public decimal Valor { get; set; }
    }
}
