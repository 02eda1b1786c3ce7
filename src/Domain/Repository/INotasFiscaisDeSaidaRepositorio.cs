/*
 * Loads the outgoing invoices whose ids are in the given set.
 */
using System.Collections.Generic;
using Domain.Vendas;

namespace Domain.Repository
{
    public interface INotasFiscaisDeSaidaRepositorio
    {
        List<NotaFiscalDeSaidaBO> Lista(IEnumerable<int> idsNotas);
    }
}
