/*
 * Monthly feed inventory for a granja: year, month, agricultural year, storage place, stamp, and
 * one consumption value per stock item.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class InventarioDeRacoesEmGranjaDTO
    {
        public int Ano { get; set; }
        public int Mes { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdGranja { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public byte[] TimeStamp { get; set; }
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int IdItemDeEstoque { get; set; }
            public decimal Consumo { get; set; }
        }
    }
}
