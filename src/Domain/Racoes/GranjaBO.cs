/*
 * Granja with its name and its principal cost center.
 */
using System.Collections.Generic;
using Domain.ContabilidadeGerencial;

namespace Domain.Racoes
{
    public class GranjaBO : BasicBO
    {
        public string Nome { get; set; }
        public CentroDeCustoBO CentroDeCustosPrincipal { get; set; }
    }
}
