/*
 * Tests the feed-ration domain on top of a shared mocked repository. The Estoque helper supplies
 * stock items, groups and the storage location. The tests cover splitting order items into
 * batches, the lookup of pending orders and the farm feed inventory. The inventory must be
 * updated, then validated, then written off from stock, and that write-off is then posted as one
 * consolidated accounting entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.dto;
using Domain.entity;
using Domain.Estoques;
using Domain.Globais;
using Domain.interfaces;
using Domain.Racoes;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    /// <summary>
    /// Items 1 to 3 belong to a group with cost account 501 and stock account 301. Item 4 belongs
    /// to a group with no cost account. Location 8 belongs to company 1, which the inventory's
    /// entry inherits.
    /// </summary>
    internal static class Estoque
    {
        public static IRepositorio Repositorio()
        {
            var repositorio = Substitute.For<IRepositorio>();
            var racoes = new GrupoDeEstoqueBO { Nome = "Rações", IdCustoDespesa = 501, IdContaContabil = 301 };
            var semCusto = new GrupoDeEstoqueBO { Nome = "Núcleos", IdContaContabil = 302 };
            // The Returns lambda builds a fresh item on each call. The foreach variable is
            // captured per iteration, so each mocked id answers with its own item.
            foreach (var id in new[] { 1, 2, 3, 4 })
                repositorio.ItensDeEstoque.Consulta(id).Returns(_ => new ItemDeEstoqueBO { Id = id, Nome = $"Ração {id}", IdUnidade = 9, GrupoDeEstoque = id == 4 ? semCusto : racoes });
            repositorio.LocaisDeArmazenagem.Consulta(8).Returns(new LocalDeArmazenagemBO { Id = 8, IdEmpresa = 1 });
            return repositorio;
        }

        public static void AssertaPartida(LancamentoContabilBO.Partida p, int conta, int? centro, int? unidade, decimal quantidade, decimal? debito, decimal? credito)
        {
            Assert.Equal((conta, centro, unidade, quantidade, debito, credito), (p.IdContaContabil, p.IdCentroDeCustos, p.IdUnidadeDeNegocios, p.Quantidade, p.ValorDebito, p.ValorCredito));
        }
    }

    public class RacoesTests
    {
        [Fact]
        public void CriaOrdemComItemSemBateladasEItemRepartidoNasBateladasAteCobrirAQuantidade()
        {
            // Item 10 has no batches. Item 11 needs 6000 spread over batches 100, 101 and 102,
            // holding 3500, 3500 and 900.
            var pedido = new PedidosDeRacaoACarregarDTO.Pedido
            {
                IdGranja = 3,
                Itens = new List<PedidosDeRacaoACarregarDTO.Item>
                {
                    new PedidosDeRacaoACarregarDTO.Item { Id = 10, Quantidade = 4000m },
                    new PedidosDeRacaoACarregarDTO.Item
                    {
                        Id = 11, Quantidade = 6000m,
                        BateladasDestinadas = new[] { 3500m, 3500m, 900m }.Select((q, i) => new PedidosDeRacaoACarregarDTO.BateladaDestinada { IdBatelada = 100 + i, Quantidade = q }).ToList()
                    }
                }
            };

            var ordem = new OrdemDeCarregamentoDeRacaoFactory().CriaOrdem(pedido, 5);

            Assert.Equal((3, 5, DateTime.Today), (ordem.IdGranja, ordem.IdUsuarioDeEmissao, ordem.DataDeEmissao));
            // An item without batches keeps its whole quantity with batch 0. Item 11 takes 3500
            // from batch 100 and the remaining 2500 from batch 101, leaving batch 102 unused once
            // the quantity is covered.
            Assert.Equal(new[] { (10, 0, 4000m), (11, 100, 3500m), (11, 101, 2500m) },
                ordem.Itens.Select(i => (i.IdItemDePedido, i.IdBatelada, i.Quantidade)));
            // Setting the order id afterwards is enough for every item to report it.
            ordem.Id = 7;
            Assert.All(ordem.Itens, i => Assert.Equal(7, i.IdOrdemDeCarregamento));
        }

        [Fact]
        public void PedidosComSaldoEncontraOuCriaPedidoESomaQuantidadesAjustadas()
        {
            var pedidos = new PedidosComSaldoAEmbarcarDTO { Pedidos = new List<PedidoDeRacao>() };

            var pedido = pedidos.FindOrCreate(1, 3, "Granja A");
            Assert.Empty(pedido.Itens);
            pedido.Itens.Add(new ItemDePedidoDeRacao { QuantidadeAjustada = 100.5m });
            // A second call with id 1 returns the same order and ignores the new farm id and name.
            Assert.Same(pedido, pedidos.FindOrCreate(1, 9, "Outra"));
            pedidos.FindOrCreate(2, 4, "Granja B").Itens.Add(new ItemDePedidoDeRacao { QuantidadeAjustada = 50m });

            Assert.Equal(new[] { (1, 3, "Granja A"), (2, 4, "Granja B") }, pedidos.Pedidos.Select(p => (p.Id, p.IdGranja, p.NomeDaGranja)));
            // The total adds QuantidadeAjustada across all orders: 100.5 + 50.
            Assert.Equal(150.5m, pedidos.QuantidadeTotal);
        }

        /// <summary>
        /// Feeds one February 2024 update for year 12, farm 3 and location 8, with one DTO item per
        /// (item, consumption) pair.
        /// </summary>
        private static InventarioDeRacoesEmGranjaBO Atualizado(InventarioDeRacoesEmGranjaBO inventario, params (int item, decimal consumo)[] itens)
        {
            inventario.Atualiza(new InventarioDeRacoesEmGranjaDTO
            {
                Ano = 2024, Mes = 2, IdAnoAgricola = 12, IdGranja = 3, IdLocalDeArmazenagem = 8,
                Itens = itens.Select(i => new InventarioDeRacoesEmGranjaDTO.Item { IdItemDeEstoque = i.item, Consumo = i.consumo }).ToList()
            });
            return inventario;
        }

        [Fact]
        public void InventarioBaixaOsConsumosDoMesEContabilizaLancamentoConsolidado()
        {
            var repositorio = Estoque.Repositorio();
            repositorio.Granjas.ConsultaGranja(3).Returns(new GranjaBO { Nome = "Granja Boa", CentroDeCustosPrincipal = new CentroDeCustoBO { Id = 40, IdUnidade = 2 } });
            repositorio.Usuarios.ConsultaUsuarioDaSessao().Returns(new UsuarioBO { Id = 66 });
            repositorio.AnosAgricolas.Consulta(12).Returns(new AnoAgricolaBO { Ativo = true });
            repositorio.SaldosDeEstoque.ListaSaldosAtuais(8, Arg.Any<List<int>>()).Returns(new List<SaldoDeEstoqueBO>
            {
                new SaldoDeEstoqueBO { IdItem = 1, CustoMedio = 1.33371m, Quantidade = 1000m, Valor = 1333.71m },
                new SaldoDeEstoqueBO { IdItem = 2, CustoMedio = 2.5m, Quantidade = 300m, Valor = 750.10m }
            });
            repositorio.ContasContabeis.ConsultaContaParametrizada("RACOES_CONTA_ESTOQUE_GRANJA").Returns(new ContaContabilBO { Id = 301 });
            var inventario = new InventarioDeRacoesEmGranjaBO { Id = 55 };
            // Item 99 is added before the update, but the ids afterwards are only 1, 2 and 3, so
            // Atualiza replaces the item list.
            inventario.AdicionaItem(new InventarioDeRacoesEmGranjaBO.Item { IdItemDeEstoque = 99, Consumo = 5m });
            Atualizado(inventario, (1, 250m), (2, 300m), (3, 0m)).Repositorio = repositorio;
            inventario.Valida();
            Assert.Equal(new[] { 1, 2, 3 }, inventario.IdsItensDeEstoque);

            var baixas = inventario.BaixaEstoques();
            var lancamento = inventario.Contabiliza(baixas);

            // Item 1's value is 250 * 1.33371 = 333.4275, rounded to 333.43. Item 2 consumes its
            // whole balance of 300 and takes the balance value of 750.10, not 300 * 2.5. Item 3,
            // with zero consumption, yields no movement.
            Assert.Equal(new[] { (1, 250m, 333.43m), (2, 300m, 750.10m) }, baixas.Select(m => (m.IdItem, m.Quantidade, m.Valor)));
            // February 2024 is a leap month, so the reference date is the 29th. The user comes
            // from the session mock.
            Assert.All(baixas, m => Assert.Equal(("SAIDA", new DateTime(2024, 2, 29), 66), (m.Natureza, m.DataReferencia, m.IdUsuario)));
            Assert.EndsWith("em Granja Boa no mês 02/2024", baixas[0].Historico);
            // 333.43 + 750.10 = 1083.53.
            Assert.Equal((1083.53m, 1, new DateTime(2024, 2, 29)), (lancamento.Valor.Value, lancamento.IdEmpresa, lancamento.DataReferencia.Value));
            Assert.Equal(2, lancamento.Partidas.Count);
            // The debit goes to the group's cost account 501, on the farm's main cost centre 40
            // and its unit 2, carrying 250 + 300 = 550 units. The credit goes to the parametrized
            // stock account 301 with no centre or quantity.
            Estoque.AssertaPartida(lancamento.Partidas[0], 501, 40, 2, 550m, 1083.53m, null);
            Estoque.AssertaPartida(lancamento.Partidas[1], 301, null, null, 0m, null, 1083.53m);
        }

        [Fact]
        public void InventarioRecusaAnoInativoContaNaoParametrizadaEGrupoSemContaDeCusto()
        {
            var repositorio = Estoque.Repositorio();
            repositorio.AnosAgricolas.Consulta(12).Returns(new AnoAgricolaBO { Ativo = false });
            var inventario = Atualizado(new InventarioDeRacoesEmGranjaBO { Repositorio = repositorio }, (4, 10m));
            var baixa = new List<MovimentoDeEstoqueBO> { new MovimentoDeEstoqueBO { IdItem = 4, Valor = 20m, Repositorio = repositorio } };

            // With the year inactive, Valida fails before any stock work is done.
            Assert.Equal("Ano agrícola inativo!", Assert.Throws<Exception>(() => inventario.Valida()).Message);
            // No parametrized stock account is configured yet, so the first Contabiliza fails on
            // that before reaching the item's group.
            Assert.StartsWith("Conta contábil de estoque de rações nas granjas não parametrizada.", Assert.Throws<Exception>(() => inventario.Contabiliza(baixa)).Message);
            repositorio.ContasContabeis.ConsultaContaParametrizada("RACOES_CONTA_ESTOQUE_GRANJA").Returns(new ContaContabilBO { Id = 301 });
            repositorio.Granjas.ConsultaGranja(3).Returns(new GranjaBO { Nome = "Granja Boa" });
            // Once the account and the farm exist, item 4's group, which has no cost account, is
            // the next refusal.
            Assert.Equal("Conta de custos do grupo Núcleos não parametrizada!", Assert.Throws<Exception>(() => inventario.Contabiliza(baixa)).Message);
        }
    }
}
