/*
 * String keys for soil-analysis fields, each holding its own identifier via nameof, so every value
 * matches its constant's name letter for letter, e.g. PhCaCl2 holds "PhCaCl2".
 */
namespace Constants.HumanInterfaces
{
    public static class AnaliseDeSoloMacro
    {
        /// <summary>
        /// Renaming a constant here also changes its string value, so any stored or hard-coded text
        /// matching the old name stops matching.
        /// </summary>
        public const string Al = nameof(Al);
        public const string C = nameof(C);
        public const string Ca = nameof(Ca);
        public const string Ctc = nameof(Ctc);
        public const string DataDaAmostragem = nameof(DataDaAmostragem);
        public const string DataDoLaudo = nameof(DataDoLaudo);
        public const string Hal = nameof(Hal);
        public const string IdLaboratorio = nameof(IdLaboratorio);
        public const string IdTalhao = nameof(IdTalhao);
        public const string K = nameof(K);
        public const string Mg = nameof(Mg);
        public const string Mo = nameof(Mo);
        public const string N = nameof(N);
        public const string NumeroDaAmostra = nameof(NumeroDaAmostra);
        public const string NumeroDoLaboratorio = nameof(NumeroDoLaboratorio);
        public const string PMehlich = nameof(PMehlich);
        public const string PResina = nameof(PResina);
        public const string PhCaCl2 = nameof(PhCaCl2);
        public const string PhSmp = nameof(PhSmp);
        public const string Profundidade = nameof(Profundidade);
        public const string S = nameof(S);
        public const string V = nameof(V);
    }
}
