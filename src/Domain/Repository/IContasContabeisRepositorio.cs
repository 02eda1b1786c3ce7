/*
 * Looks up an accounting account by its id or by the name of a parameter.
 */
using System.Collections.Generic;
using Domain.ContabilidadeGerencial;

namespace Domain.Repository
{
    public interface IContasContabeisRepositorio
    {
        ContaContabilBO ConsultaContaParametrizada(string nomeDoParametro);
        ContaContabilBO ConsultaConta(int idContaContabil);
    }
}
