/*
 * Agricultural year with an active flag and its formatted year text.
 */
using System.Collections.Generic;

namespace Domain.Globais
{
    public class AnoAgricolaBO : BasicBO
    {
        public bool Ativo { get; set; }
        public string AnoFormatado { get; set; }
    }
}
