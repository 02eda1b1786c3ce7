/*
 * Lists the retention DTOs tied to the receivable with the given id.
 */
using System.Collections.Generic;
using DataTransfer.DTO;

namespace Domain.Repository
{
    public interface IFaturasRepositorio
    {
        List<RetencaoDeContaAReceberDTO> ListaRetencoesDeContaAReceber(int idContaAReceber);
    }
}
