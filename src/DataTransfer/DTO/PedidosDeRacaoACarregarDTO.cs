/*
 * Feed orders to load: each Pedido names a granja and its items, and each Item splits its quantity
 * across assigned batches. The outer class only groups the nested types.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PedidosDeRacaoACarregarDTO
    {

        public class Pedido
        {
            public int IdGranja { get; set; }
            public List<Item> Itens { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public decimal Quantidade { get; set; }
            public List<BateladaDestinada> BateladasDestinadas { get; set; }
        }

        public class BateladaDestinada
        {
            public int IdBatelada { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
