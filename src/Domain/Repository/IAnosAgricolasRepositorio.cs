/*
 * Looks up an agricultural year either by its id or by a date.
 */
using System;
using Domain.Globais;

namespace Domain.Repository
{
    public interface IAnosAgricolasRepositorio
    {
        AnoAgricolaBO Consulta(int idAnoAgricola);
        AnoAgricolaBO Consulta(DateTime data);
    }
}
