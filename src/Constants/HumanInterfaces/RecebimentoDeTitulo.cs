/*
 * Field-name keys for receiving receivables, each value equal to its identifier via nameof. The
 * amount keys, such as ValorDosJuros or ValorDaMulta, share their text with PagamentoDeTitulo.
 */
namespace Constants.HumanInterfaces
{
    public static class RecebimentoDeTitulo
    {
        public const string Cliente = nameof(Cliente);
        public const string CoeficienteDeRetencao = nameof(CoeficienteDeRetencao);
        public const string ContaAReceber = nameof(ContaAReceber);
        public const string DataRecebimento = nameof(DataRecebimento);
        public const string DataVencimento = nameof(DataVencimento);
        public const string IdCliente = nameof(IdCliente);
        public const string IdContaAReceber = nameof(IdContaAReceber);
        public const string IdContaCorrente = nameof(IdContaCorrente);
        public const string IdMovimentacaoFinanceira = nameof(IdMovimentacaoFinanceira);
        /// <summary>
        /// Uses "NumeroDoCheque", as PagamentoDeTituloES does, rather than PagamentoDeTitulo's
        /// "NumeroCheque".
        /// </summary>
        public const string NumeroDoCheque = nameof(NumeroDoCheque);
        public const string NumeroDocumento = nameof(NumeroDocumento);
        public const string NumeroParcela = nameof(NumeroParcela);
        public const string ValorDaMulta = nameof(ValorDaMulta);
        public const string ValorDaVariacaoCambial = nameof(ValorDaVariacaoCambial);
        public const string ValorDeOutrosAcrescimos = nameof(ValorDeOutrosAcrescimos);
        public const string ValorDosDescontos = nameof(ValorDosDescontos);
        public const string ValorDosJuros = nameof(ValorDosJuros);
        public const string ValorPrincipal = nameof(ValorPrincipal);
        public const string ValorRecebido = nameof(ValorRecebido);
    }
}
