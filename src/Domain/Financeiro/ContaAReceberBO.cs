/*
 * Receivable with its principal amount and the invoice it comes from.
 */
using System.Collections.Generic;
using Domain.Vendas;

namespace Domain.Financeiro
{
    public class ContaAReceberBO : BasicBO
    {
        public decimal ValorPrincipal { get; set; }
        public FaturaBO Fatura { get; set; }
    }
}
