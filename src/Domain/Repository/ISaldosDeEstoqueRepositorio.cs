/*
 * Reads current stock balances at a storage location, for a list of items or for one item.
 */
using System;
using System.Collections.Generic;
using Domain.Estoques;

namespace Domain.Repository
{
    public interface ISaldosDeEstoqueRepositorio
    {
        List<SaldoDeEstoqueBO> ListaSaldosAtuais(int idLocalDeArmazenagem, List<int> idsItensDeEstoque);
        /// <summary>
        /// The nullable date allows this one-item lookup to be made without a date.
        /// </summary>
        SaldoDeEstoqueBO ConsultaSaldoAtual(int idLocalDeArmazenagem, int idItemDeEstoque, DateTime? data);
    }
}
