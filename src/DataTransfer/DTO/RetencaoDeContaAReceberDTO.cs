/*
 * Withholding on a receivable: account id, discount name and withheld amount.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RetencaoDeContaAReceberDTO
    {
        public int IdContaContabil { get; set; }
        public string NomeDoDesconto { get; set; }
        public decimal ValorDaRetencao { get; set; }
    }
}
