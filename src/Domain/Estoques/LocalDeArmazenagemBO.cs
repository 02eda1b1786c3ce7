/*
 * Storage location business object tied to a company through IdEmpresa.
 */
using System.Collections.Generic;

namespace Domain.Estoques
{
    public class LocalDeArmazenagemBO : BasicBO
    {
        public int IdEmpresa { get; set; }
    }
}
