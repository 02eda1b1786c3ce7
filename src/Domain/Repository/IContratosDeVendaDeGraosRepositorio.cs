/*
 * Fetches a single grain sale contract by its id.
 */
using System.Collections.Generic;
using Domain.Vendas;

namespace Domain.Repository
{
    public interface IContratosDeVendaDeGraosRepositorio
    {
        ContratoDeVendaDeGraosBO Consulta(int idContrato);
    }
}
