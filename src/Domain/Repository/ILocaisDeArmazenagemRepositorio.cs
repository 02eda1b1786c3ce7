/*
 * Fetches a single storage location by its id.
 */
using System.Collections.Generic;
using Domain.Estoques;

namespace Domain.Repository
{
    public interface ILocaisDeArmazenagemRepositorio
    {
        LocalDeArmazenagemBO Consulta(int idLocalDeArmazenagem);
    }
}
