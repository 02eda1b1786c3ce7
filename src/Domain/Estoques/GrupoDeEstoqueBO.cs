/*
 * Stock group with a name, a ledger account id and an optional cost/expense id.
 */
using System.Collections.Generic;

namespace Domain.Estoques
{
    public class GrupoDeEstoqueBO : BasicBO
    {
        public string Nome { get; set; }
        public int? IdCustoDespesa { get; set; }
        public int IdContaContabil { get; set; }
    }
}
