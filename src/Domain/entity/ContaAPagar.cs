/*
 * Payable account tracking each part of what is due next to what has been paid or applied:
 * principal, fine, other additions, discounts and exchange variation. It also holds paid and
 * provisioned interest, the overall value and amount paid, and the date of the last payment.
 */
using System;

namespace Domain.entity
{
    public class ContaAPagar : BasicEntity
    {
        public decimal Valor { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorPrincipalPago { get; set; }
        public decimal ValorDaMulta { get; set; }
        public decimal ValorDaMultaPaga { get; set; }
        public decimal ValorDeOutrosAcrescimos { get; set; }
        public decimal ValorDeOutrosAcrescimosPagos { get; set; }
        public decimal ValorDosDescontos { get; set; }
        public decimal ValorDosDescontosAplicados { get; set; }
        public decimal ValorDosJurosPagos { get; set; }
        public decimal ValorDosJurosProvisionados { get; set; }
        public decimal ValorDaVariacaoCambial { get; set; }
        public decimal ValorDaVariacaoCambialPaga { get; set; }
        public DateTime DataDoUltimoPagamento { get; set; }
    }
}
