/*
 * Municipality with its name and the federative unit it belongs to.
 */
using System.Collections.Generic;
using Domain.Financeiro;

namespace Domain.Globais
{
    public class MunicipioBO : BasicBO
    {
        public string Nome { get; set; }
        public UnidadeDaFederacaoBO Estado { get; set; }
    }
}
