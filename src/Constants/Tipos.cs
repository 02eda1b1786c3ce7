// Códigos do layout FEBRABAN CNAB 240 (pagamentos), gravados como números nos campos da remessa.
namespace Constants
{
    public enum TiposDeInscricao
    {
        CPF = 1,
        CNPJ = 2
    }

    public enum TiposDeArquivoRemessaRetorno
    {
        Remessa = 1
    }

    // Forma de lançamento (G029)
    public enum TiposDeFormaDePagamento
    {
        SalariosMesmaTitularidade = 1,  // crédito em conta corrente no próprio banco
        TitulosBradescoItau = 30,       // liquidação de títulos do próprio banco
        TitulosOutrosBancos = 31,       // pagamento de títulos de outros bancos
        SalariosOutraTitularidade = 41  // TED para outro banco
    }

    public enum TiposDeRegistro
    {
        RegistroHeader = 1,
        RegistroDetalhe = 3,
        RegistroTrailler = 5
    }

    // Tipo do serviço (G025)
    public enum TiposDePagamento
    {
        Pagamento = 20
    }

    public enum TiposDeMovimento
    {
        INCLUSAO = 0
    }

    public enum TiposDeInstrucao
    {
        INCLUSAO = 0
    }

    // Finalidade da TED (P011): 00010 = crédito em conta
    public enum TiposDeFinalidadeDoPagamento
    {
        CreditoConta = 10
    }

    public enum TiposDeAvisoAoFavorecido
    {
        SemAviso = 0
    }

    public enum TiposDeMoeda
    {
        REAL = 9
    }

    public enum TiposDeLote
    {
        RodapeDeArquivo = 9999
    }

    public static class TiposDeOperacao
    {
        public const string Credito = "C";
    }

    public static class TiposDeSegmento
    {
        public const string A = "A";
        public const string B = "B";
        public const string J = "J";
    }
}
