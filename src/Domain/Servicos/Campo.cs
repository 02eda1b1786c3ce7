/*
 * Field-name constants for service records. nameof makes each value equal its identifier, so Serie
 * holds "Serie". Renaming a constant also changes the string it holds, and any code matching on
 * that string depends on it.
 */
namespace Domain.Servicos
{
    public static class Campo
    {
        public const string Codigo = nameof(Codigo);
        public const string CodigoCnae = nameof(CodigoCnae);
        public const string Descricao = nameof(Descricao);
        public const string IdEmpresa = nameof(IdEmpresa);
        public const string NumeroDaUltimaNota = nameof(NumeroDaUltimaNota);
        public const string NumeroDoUltimoLoteDeRPS = nameof(NumeroDoUltimoLoteDeRPS);
        public const string NumeroDoUltimoRPS = nameof(NumeroDoUltimoRPS);
        public const string Serie = nameof(Serie);
        public const string TipoDeNota = nameof(TipoDeNota);
    }
}
