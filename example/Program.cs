/*
 * Demo that builds a cheque sequence and a feed loading order from hand-filled DTOs and prints
 * them to the console. Each object comes from a factory that receives the DTO, so the printed
 * values are whatever those factories set.
 */
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.Financeiro;
using Domain.Racoes;

// The sequence covers numbers 501 through 505 for current account 1, registered today.
var sequencia = new SequenciaDeChequesFactory().CriaSequencia(new SequenciaDeChequesDTO
{
    DataDeRegistro = DateTime.Today,
    IdContaCorrente = 1,
    NumeroInicial = 501,
    NumeroFinal = 505
});
Console.WriteLine($"Sequência de cheques {sequencia.NumeroInicial} a {sequencia.NumeroFinal}:");
foreach (var cheque in sequencia.Cheques)
    Console.WriteLine($"  cheque {cheque.Numero}: {cheque.Situacao}");

// Item 10 has no destined batches, while item 11 lists two batches of 3500 each against its
// quantity of 6000.
var pedido = new PedidosDeRacaoACarregarDTO.Pedido
{
    IdGranja = 3,
    Itens = new List<PedidosDeRacaoACarregarDTO.Item>
    {
        new PedidosDeRacaoACarregarDTO.Item { Id = 10, Quantidade = 4000m },
        new PedidosDeRacaoACarregarDTO.Item
        {
            Id = 11,
            Quantidade = 6000m,
            BateladasDestinadas = new List<PedidosDeRacaoACarregarDTO.BateladaDestinada>
            {
                new PedidosDeRacaoACarregarDTO.BateladaDestinada { IdBatelada = 100, Quantidade = 3500m },
                new PedidosDeRacaoACarregarDTO.BateladaDestinada { IdBatelada = 101, Quantidade = 3500m }
            }
        }
    }
};
// Each printed line pairs an order item with a batch and formats the quantity with thousands
// grouping, e.g. 3500 as "3,500" under an English culture.
var ordem = new OrdemDeCarregamentoDeRacaoFactory().CriaOrdem(pedido, idUsuario: 1);
Console.WriteLine($"Ordem de carregamento para a granja {ordem.IdGranja}:");
foreach (var item in ordem.Itens)
    Console.WriteLine($"  item do pedido {item.IdItemDePedido}, batelada {item.IdBatelada}: {item.Quantidade:#,##0} kg");
