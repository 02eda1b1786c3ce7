/*
 * Feed order entity with the granja's id and name and its items.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Domain.entity
{
    public class PedidoDeRacao : BasicEntity
    {
        public int IdGranja { get; set; }
        public string NomeDaGranja { get; set; }
        /// <summary>
        /// BindingList raises ListChanged when items are added, removed or replaced.
        /// </summary>
        public BindingList<ItemDePedidoDeRacao> Itens { get; set; }
    }
}
