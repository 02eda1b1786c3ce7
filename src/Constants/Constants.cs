/*
 * Maps bank codes to BancoVO layout-version records; only BancoDoBrasil is public, and the other
 * two are reachable only through Banco.
 */
using Constants.VO;

namespace Constants
{
    public static class Constants
    {
        public static class Bancos
        {
            public static BancoVO BancoDoBrasil { get; } = new BancoVO(84, 42);
            private static readonly BancoVO Bradesco = new BancoVO(89, 45);
            private static readonly BancoVO Itau = new BancoVO(81, 40);

            /// <summary>
            /// Exact string match: "001", "237" and "341" return their record, while anything else,
            /// including null or "1", returns null.
            /// </summary>
            public static BancoVO Banco(string codigo)
            {
                switch (codigo)
                {
                    case "001": return BancoDoBrasil;
                    case "237": return Bradesco;
                    case "341": return Itau;
                    default: return null;
                }
            }
        }
    }
}
