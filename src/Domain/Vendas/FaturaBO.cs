/*
 * Invoice with its net total and items, each naming an origin id and a quantity.
 */
using System.Collections.Generic;

namespace Domain.Vendas
{
    public class FaturaBO : BasicBO
    {
        public decimal ValorTotalLiquido { get; set; }
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int IdOrigem { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
