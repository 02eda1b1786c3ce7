/*
 * Fetches a single animal breed by its id.
 */
using System.Collections.Generic;
using Domain.Pecuaria;

namespace Domain.Repository
{
    public interface IRacasAnimaisRepositorio
    {
        RacaAnimalBO Consulta(int idRaca);
    }
}
