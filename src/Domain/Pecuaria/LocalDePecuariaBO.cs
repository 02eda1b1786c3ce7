/*
 * Livestock location with a name and its linked cost center.
 */
using System.Collections.Generic;
using Domain.ContabilidadeGerencial;

namespace Domain.Pecuaria
{
    public class LocalDePecuariaBO : BasicBO
    {
        public string Nome { get; set; }
        public CentroDeCustoBO CentroDeCusto { get; set; }
    }
}
