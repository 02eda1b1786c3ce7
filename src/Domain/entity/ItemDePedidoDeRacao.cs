/*
 * Feed order item entity with an adjusted quantity.
 */
using System.Collections.Generic;

namespace Domain.entity
{
    public class ItemDePedidoDeRacao : BasicEntity
    {
        public decimal QuantidadeAjustada { get; set; }
    }
}
