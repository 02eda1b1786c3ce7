/*
 * Fetches a single client or supplier record by its id.
 */
using System.Collections.Generic;
using Domain.Financeiro;

namespace Domain.Repository
{
    public interface IClientesFornecedoresRepositorio
    {
        ClienteFornecedorBO Consulta(int idClienteFornecedor);
    }
}
