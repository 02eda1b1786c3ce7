/*
 * Property-name keys for purchase requisitions, each value equal to its identifier via nameof.
 */
namespace DataTransfer.Constants.Compras
{
    public static class ReqCompraProps
    {
        public const string Aplicacao = nameof(Aplicacao);
        public const string Data = nameof(Data);
        public const string Destino = nameof(Destino);
        /// <summary>
        /// The same text also appears in PagamentoDeTituloES under another namespace; both
        /// constants hold "IdCentroDeCusto", so values from either match.
        /// </summary>
        public const string IdCentroDeCusto = nameof(IdCentroDeCusto);
        public const string IdEmpresa = nameof(IdEmpresa);
        public const string IdItemDeEstoque = nameof(IdItemDeEstoque);
        public const string IdItemDeImobilizado = nameof(IdItemDeImobilizado);
        public const string IdItemDeOrdem = nameof(IdItemDeOrdem);
        public const string IdRequisicaoDeCompra = nameof(IdRequisicaoDeCompra);
        public const string IdUnidadeDeMedida = nameof(IdUnidadeDeMedida);
        public const string IdUsuario = nameof(IdUsuario);
        /// <summary>
        /// The four Is flags and Situacao are independent keys; nothing here ties one status key to
        /// another.
        /// </summary>
        public const string IsAguardandoAprovacao = nameof(IsAguardandoAprovacao);
        public const string IsAprovada = nameof(IsAprovada);
        public const string IsCancelada = nameof(IsCancelada);
        public const string IsCompletamenteAtendida = nameof(IsCompletamenteAtendida);
        public const string NomeDoItem = nameof(NomeDoItem);
        public const string NomeDoSolicitante = nameof(NomeDoSolicitante);
        public const string Observacoes = nameof(Observacoes);
        public const string Prioridade = nameof(Prioridade);
        public const string Quantidade = nameof(Quantidade);
        public const string Referencia = nameof(Referencia);
        public const string ReferenciaAlternativa = nameof(ReferenciaAlternativa);
        public const string Situacao = nameof(Situacao);
        public const string Titulo = nameof(Titulo);
    }
}
