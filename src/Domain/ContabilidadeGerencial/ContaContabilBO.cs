/*
 * Ledger account business object holding only an optional IRPF account id.
 */
using System.Collections.Generic;

namespace Domain.ContabilidadeGerencial
{
    public class ContaContabilBO : BasicBO
    {
        public int? IdContaIRPF { get; set; }
    }
}
