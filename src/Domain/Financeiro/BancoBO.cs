/*
 * Bank whose code is kept as a string, with its name.
 */
using System.Collections.Generic;

namespace Domain.Financeiro
{
    public class BancoBO : BasicBO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
