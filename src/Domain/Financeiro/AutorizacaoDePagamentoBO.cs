/*
 * Payment authorization from one current account, holding items that each point to a payable;
 * ValorAutorizado sums the items, giving 0 when there are none. The views split items by
 * collection form and by whether the payee's account or the bar code belongs to the paying
 * account's bank.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Domain.Financeiro
{
    public class AutorizacaoDePagamentoBO : BasicBO
    {
        public DateTime DataDeReferencia { get; set; }
        public ContaCorrenteBO ContaCorrente { get; set; }
        public List<Item> Itens { get; set; } = new List<Item>();

        public decimal ValorAutorizado => Itens.Sum(i => i.ValorAutorizado);

        /// <summary>
        /// FormaDeCobranca is compared exactly with "Depósito" and "Boleto"; items with any other
        /// value fall in neither list.
        /// </summary>
        public List<Item> DepositosEmContaCorrente => Itens.Where(i => i.ContaAPagar.FormaDeCobranca == "Depósito").ToList();

        public List<Item> TitulosEmCobranca => Itens.Where(i => i.ContaAPagar.FormaDeCobranca == "Boleto").ToList();

        public IEnumerable<Item> DepositosEmContaCorrenteDoProprioBanco => DepositosEmContaCorrente.Where(IsDepositoNoProprioBanco);

        public IEnumerable<Item> DepositosEmContaCorrenteDeOutrosBancos => DepositosEmContaCorrente.Where(i => !IsDepositoNoProprioBanco(i));

        public IEnumerable<Item> TitulosEmCobrancaNoProprioBanco => TitulosEmCobranca.Where(IsTituloDoProprioBanco);

        public IEnumerable<Item> TitulosEmCobrancaEmOutrosBancos => TitulosEmCobranca.Where(i => !IsTituloDoProprioBanco(i));

        private bool IsDepositoNoProprioBanco(Item item)
        {
            // Uses only the supplier's first account; a supplier with none yields null, which
            // differs from any non-null bank code, so the item counts as another bank's.
            return item.ContaAPagar.Fornecedor.ContasCorrentes?.FirstOrDefault()?.Banco.Codigo == ContaCorrente.Banco.Codigo;
        }

        private bool IsTituloDoProprioBanco(Item item)
        {
            // Ordinal prefix test: with a bank code like "341", a bar code starting "341" is
            // own-bank, and a null bar code becomes empty and counts as another bank.
            return (item.ContaAPagar.CodigoDeBarras ?? string.Empty).StartsWith(ContaCorrente.Banco.Codigo, StringComparison.Ordinal);
        }

        public class Item : BasicBO
        {
            public int IdAutorizacao { get; set; }
            public int IdContaAPagar { get; set; }
            public decimal ValorAutorizado { get; set; }
            public ContaAPagarBO ContaAPagar { get; set; }
        }
    }
}
