/*
 * Property-name constants; nameof makes each value equal its own identifier, so renaming a
 * constant also changes its string.
 */
namespace Domain.Pecuaria
{
    public static class NomeDaPropriedade
    {
        public const string DataDaCobertura = nameof(DataDaCobertura);
        public const string IdAnimal = nameof(IdAnimal);
        public const string IdPesagemVacinacao = nameof(IdPesagemVacinacao);
        public const string NomeDoTouro = nameof(NomeDoTouro);
    }
}
