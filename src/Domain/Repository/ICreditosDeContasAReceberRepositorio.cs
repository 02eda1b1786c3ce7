/*
 * Lists the credit DTOs recorded against the receivable with the given id.
 */
using System.Collections.Generic;
using DataTransfer.DTO;

namespace Domain.Repository
{
    public interface ICreditosDeContasAReceberRepositorio
    {
        List<CreditoDeContaAReceberDTO> ListaCreditosDeContaAReceber(int idContaAReceber);
    }
}
