/*
 * Property names of the cheque sequence as string constants; nameof makes each value equal its
 * constant's own name, so Cheques holds "Cheques".
 */
namespace Domain.Financeiro
{
    public static class SequenciaDeChequesProperties
    {
        public const string Cheques = nameof(Cheques);
        public const string DataDeRegistro = nameof(DataDeRegistro);
        public const string IdContaCorrente = nameof(IdContaCorrente);
        public const string NumeroFinal = nameof(NumeroFinal);
        public const string NumeroInicial = nameof(NumeroInicial);
    }
}
