/*
 * Property-name constants whose values equal their own identifiers through nameof.
 */
namespace Constants.Financeiro
{
    public static class UnidadeDaFederacaoProperties
    {
        public const string Nome = nameof(Nome);
        public const string Sigla = nameof(Sigla);
    }
}
