/*
 * Account payable: supplier as id and object, due date, principal, discounts, provisioned
 * interest, fine, and the barcode and collection form strings.
 */
using System;

namespace Domain.Financeiro
{
    public class ContaAPagarBO : BasicBO
    {
        public int IdFornecedor { get; set; }
        public ClienteFornecedorBO Fornecedor { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorDosDescontos { get; set; }
        public decimal ValorDosJurosProvisionados { get; set; }
        public decimal ValorDaMulta { get; set; }
        public string CodigoDeBarras { get; set; }
        public string FormaDeCobranca { get; set; }
    }
}
