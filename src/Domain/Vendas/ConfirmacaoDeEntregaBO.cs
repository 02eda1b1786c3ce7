/*
 * Delivery confirmation with a total value. Its items carry an optional quantity and value and a
 * list of per-contract apportionments.
 */
using System.Collections.Generic;
using System.Linq;

namespace Domain.Vendas
{
    public class ConfirmacaoDeEntregaBO : BasicBO
    {
        public decimal ValorTotal { get; set; }

        public class ApropriacaoPorContrato : BasicBO
        {
            public int IdContrato { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class Item : BasicBO
        {
            public decimal? Quantidade { get; set; }
            public decimal? ValorTotal { get; set; }
            public List<ApropriacaoPorContrato> ApropriacoesAContratos { get; set; }
            /// <summary>
            /// Returns the first apportionment for the contract, or null when the list is null or
            /// nothing matches. A null idContrato never matches, because IdContrato is a plain int.
            /// </summary>
            public ApropriacaoPorContrato ApropriacaoDoContrato(int? idContrato)
            {
                return ApropriacoesAContratos?.FirstOrDefault(a => a.IdContrato == idContrato);
            }
        }
    }
}
