/*
 * Lists the numbers of the origin documents behind a title payment, and saves a payment.
 */
using System.Collections.Generic;
using Domain.Financeiro;

namespace Domain.Repository
{
    public interface IPagamentosDeTitulosRepositorio
    {
        List<int> ListaNumerosDosDocumentosDeOrigem(int idPagamento);
        void SalvaPagamento(PagamentoDeTituloBO pagamento);
    }
}
