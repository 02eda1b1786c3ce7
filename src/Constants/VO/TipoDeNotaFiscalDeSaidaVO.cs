/*
 * Output invoice type name, held as a string literal equal to the constant's name.
 */
namespace Constants.VO
{
    public static class TipoDeNotaFiscalDeSaidaVO
    {
        public const string NotaFiscalFatura = "NotaFiscalFatura";
    }
}
