/*
 * Outgoing invoice header (type, NF-e status, company, client, agricultural year, number, issue
 * date, net value) with its items, its delivery confirmation and its related invoices, kept both
 * as ids and as objects. Each item can point to a grain sale contract and to an item of a delivery
 * confirmation. Apropriacoes gathers the per-contract apportionments from all those confirmation
 * items into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Domain.Financeiro;
using Domain.Globais;

namespace Domain.Vendas
{
    public class NotaFiscalDeSaidaBO : BasicBO
    {
        public string Tipo { get; set; }
        public string SituacaoNFe { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public int IdAnoAgricola { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public bool DispensaConfirmacao { get; set; }
        public decimal ValorLiquido { get; set; }
        public EmpresaBO Empresa { get; set; }
        public ClienteFornecedorBO Cliente { get; set; }
        public AnoAgricolaBO AnoAgricola { get; set; }
        public ConfirmacaoDeEntregaBO ConfirmacaoDeEntrega { get; set; }
        public List<Item> Itens { get; set; }
        public List<int> IdsFaturas { get; set; }
        public List<FaturaBO> Faturas { get; set; }
        /// <summary>
        /// A new list is built on each read, so adding to it changes no item, though its entries
        /// are the same objects the items hold. Items with no confirmation item or no apportionment
        /// list are skipped. Two items with 2 and 1 apportionments plus one item without a
        /// confirmation give 3 entries. Itens must be set before this is read.
        /// </summary>
        public List<ConfirmacaoDeEntregaBO.ApropriacaoPorContrato> Apropriacoes
        {
            get
            {
                return Itens.Where(i => i.ItemDeConfirmacaoDeEntrega?.ApropriacoesAContratos != null)
                            .SelectMany(i => i.ItemDeConfirmacaoDeEntrega.ApropriacoesAContratos)
                            .ToList();
            }
        }

        /// <summary>
        /// Holds the contract both as an optional id and as an object, next to the item's own
        /// quantity, net value, retention-exemption flag and unit of measure.
        /// </summary>
        public class Item : BasicBO
        {
            public int? IdContratoDeVendaDeGraos { get; set; }
            public ContratoDeVendaDeGraosBO ContratoDeVendaDeGraos { get; set; }
            public ConfirmacaoDeEntregaBO.Item ItemDeConfirmacaoDeEntrega { get; set; }
            public decimal Quantidade { get; set; }
            public decimal ValorLiquido { get; set; }
            public bool IsIsentoDeRetencoes { get; set; }
            public UnidadeDeMedidaBO UnidadeDeMedida { get; set; }
        }
    }
}
