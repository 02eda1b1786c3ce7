/*
 * Feed consumption at a livestock place on a reference date: the storage place the feed leaves
 * from, head counts for seven animal classes, and per-item consumption rates.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ConsumoDeRacoesDaPecuariaDTO
    {
        public DateTime DataDeReferencia { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public int IdLocalDePecuaria { get; set; }
        public int NumeroDeBezerros { get; set; }
        public int NumeroDeBezerras { get; set; }
        public int NumeroDeNovilhos { get; set; }
        public int NumeroDeNovilhas { get; set; }
        public int NumeroDeBois { get; set; }
        public int NumeroDeVacas { get; set; }
        public int NumeroDeTouros { get; set; }
        public List<Item> Itens { get; set; }

        /// <summary>
        /// The tests show ConsumoTotal recomputed as the per-head rates times the head counts above
        /// (20 cows at 1.1 gives 22), while an item sent with ConsumoTotal 0 is dropped.
        /// </summary>
        public class Item
        {
            public int IdItemDeEstoque { get; set; }
            public decimal ConsumoTotal { get; set; }
            public decimal ConsumoPorBezerro { get; set; }
            public decimal ConsumoPorBezerra { get; set; }
            public decimal ConsumoPorNovilho { get; set; }
            public decimal ConsumoPorNovilha { get; set; }
            public decimal ConsumoPorBoi { get; set; }
            public decimal ConsumoPorVaca { get; set; }
            public decimal ConsumoPorTouro { get; set; }
        }
    }
}
