/*
 * Loads the debit notes whose ids are in the given set.
 */
using System.Collections.Generic;
using Domain.Servicos;

namespace Domain.Repository
{
    public interface INotasDeDebitoRepositorio
    {
        List<NotaDeDebitoBO> ListaNotas(IEnumerable<int> idsNotas);
    }
}
