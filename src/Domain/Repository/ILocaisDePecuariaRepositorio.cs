/*
 * Fetches a single livestock location by its id.
 */
using System.Collections.Generic;
using Domain.Pecuaria;

namespace Domain.Repository
{
    public interface ILocaisDePecuariaRepositorio
    {
        LocalDePecuariaBO Consulta(int idLocalDePecuaria);
    }
}
