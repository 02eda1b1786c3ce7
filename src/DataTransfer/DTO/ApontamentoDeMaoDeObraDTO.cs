/*
 * Labour entry transfer object: a reference date and service order, plus per-employee hour items.
 * Itens is not initialized, so it starts null.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ApontamentoDeMaoDeObraDTO
    {
        public DateTime DataDeReferencia { get; set; }
        public int IdOrdemDeServico { get; set; }
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdFuncionario { get; set; }
            public decimal HorasTrabalhadas { get; set; }
        }
    }
}
