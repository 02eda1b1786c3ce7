/*
 * Field-name keys covering payees and their e-mails, cost-centre and business-unit classification,
 * receipt options, instalments and paid titles. Each value is its own identifier via nameof. The
 * set overlaps PagamentoDeTitulo: shared names such as ValorPrincipal or IdContaAPagar give
 * identical text, while near-names give different text.
 */
namespace Constants.HumanInterfaces
{
    public static class PagamentoDeTituloES
    {
        public const string AnexarRecibo = nameof(AnexarRecibo);
        public const string ClassificacaoDesconto = nameof(ClassificacaoDesconto);
        public const string ClassificacaoJuros = nameof(ClassificacaoJuros);
        public const string ClassificacaoMulta = nameof(ClassificacaoMulta);
        public const string ClassificacaoOutrosAcrescimos = nameof(ClassificacaoOutrosAcrescimos);
        public const string ClassificacaoVariacaoCambial = nameof(ClassificacaoVariacaoCambial);
        public const string CodigoReduzidoDaConta = nameof(CodigoReduzidoDaConta);
        /// <summary>
        /// Holds "DataDePagamento", not PagamentoDeTitulo's "DataPagamento"; DataVencimento below,
        /// by contrast, has the same text in both classes.
        /// </summary>
        public const string DataDePagamento = nameof(DataDePagamento);
        public const string DataVencimento = nameof(DataVencimento);
        public const string Email = nameof(Email);
        public const string EmailOriginal = nameof(EmailOriginal);
        public const string ExigeCentroDeCustos = nameof(ExigeCentroDeCustos);
        public const string ExigeUnidadeDeNegocio = nameof(ExigeUnidadeDeNegocio);
        public const string Favorecidos = nameof(Favorecidos);
        public const string FavorecidosComEmailAlterado = nameof(FavorecidosComEmailAlterado);
        /// <summary>
        /// Holds "FormaDePagamento", whereas PagamentoDeTitulo uses "FormaPagamento".
        /// </summary>
        public const string FormaDePagamento = nameof(FormaDePagamento);
        public const string Id = nameof(Id);
        public const string IdAnoAgricola = nameof(IdAnoAgricola);
        public const string IdCentroDeCusto = nameof(IdCentroDeCusto);
        public const string IdConta = nameof(IdConta);
        public const string IdContaAPagar = nameof(IdContaAPagar);
        public const string IdContaSacada = nameof(IdContaSacada);
        public const string IdEmpresa = nameof(IdEmpresa);
        public const string IdEmpresaPagadora = nameof(IdEmpresaPagadora);
        public const string IdFornecedor = nameof(IdFornecedor);
        public const string IdModeloDoRecibo = nameof(IdModeloDoRecibo);
        public const string IdMovimentacaoFinanceira = nameof(IdMovimentacaoFinanceira);
        public const string IdNotificacao = nameof(IdNotificacao);
        public const string IdUnidadeDeNegocio = nameof(IdUnidadeDeNegocio);
        /// <summary>
        /// The plural Ids keys are separate texts from the singular ones, e.g. "IdsCentrosDeCustos"
        /// never equals "IdCentroDeCusto".
        /// </summary>
        public const string IdsCentrosDeCustos = nameof(IdsCentrosDeCustos);
        public const string IdsTitulosPagos = nameof(IdsTitulosPagos);
        public const string IsConsolidado = nameof(IsConsolidado);
        public const string IsTitulosDeColigada = nameof(IsTitulosDeColigada);
        public const string Nome = nameof(Nome);
        public const string NomeDaConta = nameof(NomeDaConta);
        public const string NomeDaUnidadeDeNegocio = nameof(NomeDaUnidadeDeNegocio);
        public const string NomeDoCentroDeCusto = nameof(NomeDoCentroDeCusto);
        public const string NomeDoFornecedor = nameof(NomeDoFornecedor);
        public const string NotificarFavorecidos = nameof(NotificarFavorecidos);
        /// <summary>
        /// NumeroDoCheque matches RecebimentoDeTitulo's key but not PagamentoDeTitulo's
        /// NumeroCheque; NumeroDoComprovante likewise differs from NumeroComprovante there.
        /// </summary>
        public const string NumeroDoCheque = nameof(NumeroDoCheque);
        public const string NumeroDoComprovante = nameof(NumeroDoComprovante);
        public const string NumeroDocumento = nameof(NumeroDocumento);
        public const string NumeroParcela = nameof(NumeroParcela);
        public const string OrigemDaContaAPagar = nameof(OrigemDaContaAPagar);
        public const string Origens = nameof(Origens);
        public const string Pagamentos = nameof(Pagamentos);
        public const string Parcelamento = nameof(Parcelamento);
        public const string Parcelas = nameof(Parcelas);
        public const string Referencia = nameof(Referencia);
        public const string TitulosPagos = nameof(TitulosPagos);
        public const string ValorBaixaProvisaoJuros = nameof(ValorBaixaProvisaoJuros);
        public const string ValorDaMulta = nameof(ValorDaMulta);
        public const string ValorDaVariacaoCambial = nameof(ValorDaVariacaoCambial);
        public const string ValorDeOutrosAcrescimos = nameof(ValorDeOutrosAcrescimos);
        public const string ValorDosDescontos = nameof(ValorDosDescontos);
        public const string ValorDosJuros = nameof(ValorDosJuros);
        public const string ValorParaPagamento = nameof(ValorParaPagamento);
        public const string ValorPrincipal = nameof(ValorPrincipal);
    }
}
