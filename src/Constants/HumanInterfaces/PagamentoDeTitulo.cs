/*
 * Field-name keys for bill payments, each equal to its identifier via nameof. Several differ in
 * text from near-identical keys in PagamentoDeTituloES, e.g. DataPagamento here against
 * DataDePagamento there, so the two sets cannot be swapped.
 */
namespace Constants.HumanInterfaces
{
    public static class PagamentoDeTitulo
    {
        public const string DataPagamento = nameof(DataPagamento);
        public const string DataVencimento = nameof(DataVencimento);
        public const string FormaPagamento = nameof(FormaPagamento);
        public const string Fornecedor = nameof(Fornecedor);
        public const string IdAdiantamento = nameof(IdAdiantamento);
        public const string IdContaAPagar = nameof(IdContaAPagar);
        public const string IdContaCorrente = nameof(IdContaCorrente);
        public const string IdContratoDeFinanciamento = nameof(IdContratoDeFinanciamento);
        public const string IdFornecedor = nameof(IdFornecedor);
        public const string IdMovimentacaoFinanceira = nameof(IdMovimentacaoFinanceira);
        public const string IdNotificacao = nameof(IdNotificacao);
        /// <summary>
        /// NumeroCheque differs from the NumeroDoCheque used in PagamentoDeTituloES and
        /// RecebimentoDeTitulo, and NumeroComprovante likewise differs from NumeroDoComprovante, so
        /// text lookups must use the set that matches their source.
        /// </summary>
        public const string NumeroCheque = nameof(NumeroCheque);
        public const string NumeroComprovante = nameof(NumeroComprovante);
        public const string NumeroDocumento = nameof(NumeroDocumento);
        public const string NumeroParcela = nameof(NumeroParcela);
        public const string ValorBaixaProvisaoJuros = nameof(ValorBaixaProvisaoJuros);
        public const string ValorDaMulta = nameof(ValorDaMulta);
        public const string ValorDaVariacaoCambial = nameof(ValorDaVariacaoCambial);
        public const string ValorDeOutrosAcrescimos = nameof(ValorDeOutrosAcrescimos);
        public const string ValorDosDescontos = nameof(ValorDosDescontos);
        public const string ValorDosJuros = nameof(ValorDosJuros);
        public const string ValorPago = nameof(ValorPago);
        public const string ValorPrincipal = nameof(ValorPrincipal);
    }
}
