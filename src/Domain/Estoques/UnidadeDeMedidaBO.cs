/*
 * Unit of measure with an abbreviation and a nullable factor for converting to kg.
 */
using System.Collections.Generic;

namespace Domain.Estoques
{
    public class UnidadeDeMedidaBO : BasicBO
    {
        public string Abreviatura { get; set; }
        public decimal? FatorDeConversaoParaKg { get; set; }
    }
}
