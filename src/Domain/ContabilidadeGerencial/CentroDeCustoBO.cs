/*
 * Cost center with an optional business unit id.
 */
using System.Collections.Generic;

namespace Domain.ContabilidadeGerencial
{
    public class CentroDeCustoBO : BasicBO
    {
        public int? IdUnidade { get; set; }
    }
}
