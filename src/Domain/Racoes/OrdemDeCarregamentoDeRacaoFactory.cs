/*
 * Builds a loading order dated today for one farm from a pending feed order, issued by the given
 * user. A pedido item with no destined batches becomes one line for its full quantity. Otherwise
 * the item is split across its batches in order: each line takes the smaller of the remaining
 * quantity and the batch quantity, and the split stops once nothing remains.
 */
using DataTransfer.DTO;
using System;
using System.Linq;

namespace Domain.Racoes
{
    public class OrdemDeCarregamentoDeRacaoFactory
    {
        public OrdemDeCarregamentoDeRacaoBO CriaOrdem(PedidosDeRacaoACarregarDTO.Pedido pedido, int idUsuario)
        {
            OrdemDeCarregamentoDeRacaoBO ordemDeCarregamento = new OrdemDeCarregamentoDeRacaoBO {
                DataDeEmissao = DateTime.Today,
                IdGranja = pedido.IdGranja,
                IdUsuarioDeEmissao = idUsuario
            };

            foreach (var item in pedido.Itens)
            {
                if (item.BateladasDestinadas == null || !item.BateladasDestinadas.Any())
                {
                    var ordemDeCarregamentoItem = new OrdemDeCarregamentoDeRacaoBO.Item
                    {
                        IdItemDePedido = item.Id,
                        Quantidade = item.Quantidade
                    };

                    ordemDeCarregamento.AdicionaItem(ordemDeCarregamentoItem);
                }
                else
                {
                    foreach (var batelada in item.BateladasDestinadas)
                    {
                        var ordemDeCarregamentoItem = new OrdemDeCarregamentoDeRacaoBO.Item
                        {
                            IdBatelada = batelada.IdBatelada,
                            IdItemDePedido = item.Id,
                            Quantidade = Math.Min(item.Quantidade, batelada.Quantidade)
                        };

                        ordemDeCarregamento.AdicionaItem(ordemDeCarregamentoItem);

                        // This changes the DTO item itself, so afterwards its Quantidade holds
                        // what was not assigned. Example: 500 over batches of 300 and 300 gives
                        // lines of 300 and 200, leaving 0. With a single batch of 300, one line of
                        // 300 is made and 200 stays on the DTO.
                        item.Quantidade -= ordemDeCarregamentoItem.Quantidade;

                        // Stopping here keeps the remaining batches from getting lines with zero
                        // or negative quantity.
                        if (item.Quantidade <= 0) break;
                    }

                }
            }

            return ordemDeCarregamento;
        }
    }
}
