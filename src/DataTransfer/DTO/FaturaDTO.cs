/*
 * Invoice transfer object with header data, totals and three BindingList collections of items,
 * discounts and duplicatas. Because they are BindingList, each Add raises a list-change
 * notification for bound views. No list is created here, so each starts null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DataTransfer.DTO
{
    public class FaturaDTO
    {
        public string TipoDeFatura { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public int IdAnoAgricola { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public decimal ValorLiquidoDosItens { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        public decimal BaseDeCalculoDosDescontos { get; set; }
        public decimal QuantidadeTotal { get; set; }
        public BindingList<Item> Itens { get; set; }
        public BindingList<Desconto> Descontos { get; set; }
        public BindingList<Duplicata> Duplicatas { get; set; }
        /// <summary>
        /// Appends items in order through Itens.Add. Both Itens and itens must be non-null or a
        /// NullReferenceException is thrown, and duplicates are added again.
        /// </summary>
        public void AdicionaItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens)
                Itens.Add(item);
        }

        public class Item
        {
            public string Especificacao { get; set; }
            public int IdOrigem { get; set; }
            public string TipoDeOrigem { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal ValorDaBaseDeCalculoDasRetencoes { get; set; }
            public int? IdContrato { get; set; }
        }

        public class Desconto
        {
        }

        public class Duplicata
        {
            public DateTime DataVencimento { get; set; }
            /// <summary>
            /// Set independently of DataVencimento; nothing here derives one from the other, so
            /// they can disagree.
            /// </summary>
            public string DataVencimentoFormatada { get; set; }
            public string NumeroParcela { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
