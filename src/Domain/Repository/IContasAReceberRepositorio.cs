/*
 * Fetches a single receivable account by its id.
 */
using System.Collections.Generic;
using Domain.Financeiro;

namespace Domain.Repository
{
    public interface IContasAReceberRepositorio
    {
        ContaAReceberBO Consulta(int idContaAReceber);
    }
}
