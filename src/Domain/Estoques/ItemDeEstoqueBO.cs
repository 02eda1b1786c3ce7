/*
 * Stock item: name, unit id and the stock group it belongs to.
 */
using System.Collections.Generic;

namespace Domain.Estoques
{
    public class ItemDeEstoqueBO : BasicBO
    {
        public string Nome { get; set; }
        public int IdUnidade { get; set; }
        public GrupoDeEstoqueBO GrupoDeEstoque { get; set; }
    }
}
