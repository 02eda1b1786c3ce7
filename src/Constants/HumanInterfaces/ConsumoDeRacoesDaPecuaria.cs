/*
 * Field-name keys for livestock feed consumption: head counts and consumption per animal category,
 * the total, a reference date, and the ids and names of the stock item, storage location and
 * livestock location. Each value is the constant's own name via nameof.
 */
namespace Constants.HumanInterfaces
{
    public static class ConsumoDeRacoesDaPecuaria
    {
        public const string ConsumoPorBezerra = nameof(ConsumoPorBezerra);
        public const string ConsumoPorBezerro = nameof(ConsumoPorBezerro);
        public const string ConsumoPorBoi = nameof(ConsumoPorBoi);
        public const string ConsumoPorNovilha = nameof(ConsumoPorNovilha);
        public const string ConsumoPorNovilho = nameof(ConsumoPorNovilho);
        public const string ConsumoPorTouro = nameof(ConsumoPorTouro);
        public const string ConsumoPorVaca = nameof(ConsumoPorVaca);
        public const string ConsumoTotal = nameof(ConsumoTotal);
        public const string DataDeReferencia = nameof(DataDeReferencia);
        public const string IdConsumoDeRacoes = nameof(IdConsumoDeRacoes);
        public const string IdItemDeEstoque = nameof(IdItemDeEstoque);
        public const string IdLocalDeArmazenagem = nameof(IdLocalDeArmazenagem);
        public const string IdLocalDePecuaria = nameof(IdLocalDePecuaria);
        public const string ItemDeEstoque = nameof(ItemDeEstoque);
        public const string LocalDeArmazenagem = nameof(LocalDeArmazenagem);
        public const string LocalDePecuaria = nameof(LocalDePecuaria);
        public const string NumeroDeBezerras = nameof(NumeroDeBezerras);
        public const string NumeroDeBezerros = nameof(NumeroDeBezerros);
        public const string NumeroDeBois = nameof(NumeroDeBois);
        public const string NumeroDeNovilhas = nameof(NumeroDeNovilhas);
        public const string NumeroDeNovilhos = nameof(NumeroDeNovilhos);
        public const string NumeroDeTouros = nameof(NumeroDeTouros);
        public const string NumeroDeVacas = nameof(NumeroDeVacas);
        public const string Repositorio = nameof(Repositorio);
        /// <summary>
        /// nameof keeps case, so this value is the lower-case "owner", unlike every other key in
        /// this class.
        /// </summary>
        public const string owner = nameof(owner);
    }
}
