/*
 * Fetches a single granja by its id.
 */
using System.Collections.Generic;
using Domain.Racoes;

namespace Domain.Repository
{
    public interface IGranjasRepositorio
    {
        GranjaBO ConsultaGranja(int idGranja);
    }
}
