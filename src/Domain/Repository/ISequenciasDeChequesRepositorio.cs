/*
 * Gives the lowest and the highest cheque number recorded for a current account.
 */
using System.Collections.Generic;

namespace Domain.Repository
{
    public interface ISequenciasDeChequesRepositorio
    {
        int MenorNumeroDeChequeDaConta(int idContaCorrente);
        int MaiorNumeroDeChequeDaConta(int idContaCorrente);
    }
}
