/*
 * Fetches a single stock item by its id.
 */
using System.Collections.Generic;
using Domain.Estoques;

namespace Domain.Repository
{
    public interface IItensDeEstoqueRepositorio
    {
        ItemDeEstoqueBO Consulta(int idItemDeEstoque);
    }
}
