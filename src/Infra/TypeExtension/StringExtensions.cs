/*
 * String helpers for digits and for cutting text from either end. The account properties chain
 * RemoveRight and ToInt/ToLong to strip check digits.
 */
using System.Linq;

namespace Infra.TypeExtension
{
    public static class StringExtensions
    {
        public static string RemoveNonNumericChars(this string valor)
        {
            // Null gives an empty string rather than null, so the parsers below never see null.
            return valor == null ? string.Empty : new string(valor.Where(char.IsDigit).ToArray());
        }

        public static int ToInt(this string valor)
        {
            var digitos = valor.RemoveNonNumericChars();
            // "a1-2" becomes 12 and a string with no digits gives 0. A minus sign is dropped, so
            // "-5" gives 5. More digits than int can hold make int.Parse throw.
            return digitos.Length == 0 ? 0 : int.Parse(digitos);
        }

        public static long ToLong(this string valor)
        {
            var digitos = valor.RemoveNonNumericChars();
            // Same rules as ToInt with the long range.
            return digitos.Length == 0 ? 0 : long.Parse(digitos);
        }

        public static string RemoveRight(this string valor, int quantidade)
        {
            if (valor == null) return null;
            // RemoveRight("12345", 1) gives "1234"; when quantidade is not less than the length,
            // the result is empty.
            return valor.Length <= quantidade ? string.Empty : valor.Substring(0, valor.Length - quantidade);
        }

        public static string Right(this string valor, int quantidade)
        {
            if (valor == null) return null;
            // Right("12345", 1) gives "5"; when quantidade is not less than the length, the whole
            // string is returned.
            return valor.Length <= quantidade ? valor : valor.Substring(valor.Length - quantidade);
        }

        public static string Truncate(this string valor, int tamanhoMaximo)
        {
            // Null and strings already within tamanhoMaximo are returned as they are.
            if (valor == null || valor.Length <= tamanhoMaximo) return valor;
            return valor.Substring(0, tamanhoMaximo);
        }
    }
}
