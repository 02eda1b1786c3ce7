/*
 * Field-name keys for animal records; each value is the constant's own name, e.g. Codigo2 holds
 * "Codigo2".
 */
namespace Constants.HumanInterfaces
{
    public static class Animal
    {
        public const string Categoria = nameof(Categoria);
        public const string Codigo = nameof(Codigo);
        public const string Codigo2 = nameof(Codigo2);
        public const string Codigo3 = nameof(Codigo3);
        public const string CodigoAntigo = nameof(CodigoAntigo);
        public const string IdRaca = nameof(IdRaca);
        public const string Movimentos = nameof(Movimentos);
        public const string Procedencia = nameof(Procedencia);
        public const string Raca = nameof(Raca);
    }
}
