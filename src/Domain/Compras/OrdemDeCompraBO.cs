/*
 * Purchase order whose items each list requisition items; both lists start null.
 */
using System.Collections.Generic;

namespace Domain.Compras
{
    public class OrdemDeCompraBO : BasicBO
    {
        public List<Item> Itens { get; set; }

        public class Item : BasicBO
        {
            public List<RequisicaoDeCompraBO.Item> ItensDeRequisicoes { get; set; }
        }
    }
}
