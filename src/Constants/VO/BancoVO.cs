/*
 * Read-only record of a bank's payment file and payment lot layout versions, set once in the
 * constructor, plus a nested currency code constant.
 */
namespace Constants.VO
{
    public class BancoVO
    {
        public BancoVO(int versaoDoLayoutDoArquivoDePagamentos, int versaoDoLayoutDoLoteDePagamentos)
        {
            VersaoDoLayoutDoArquivoDePagamentos = versaoDoLayoutDoArquivoDePagamentos;
            VersaoDoLayoutDoLoteDePagamentos = versaoDoLayoutDoLoteDePagamentos;
        }

        public int VersaoDoLayoutDoArquivoDePagamentos { get; }
        public int VersaoDoLayoutDoLoteDePagamentos { get; }

        public static class TipoDeMoeda
        {
            public const string BRL = "BRL";
        }
    }
}
