/*
 * Field-name keys for labour entries, each value equal to its identifier via nameof.
 */
namespace Constants.HumanInterfaces
{
    public static class ApontamentoDeMaoDeObra
    {
        public const string DataDeReferencia = nameof(DataDeReferencia);
        public const string HorasTrabalhadas = nameof(HorasTrabalhadas);
        public const string IdApontamento = nameof(IdApontamento);
        public const string IdFuncionario = nameof(IdFuncionario);
        public const string IdOrdemDeServico = nameof(IdOrdemDeServico);
    }
}
