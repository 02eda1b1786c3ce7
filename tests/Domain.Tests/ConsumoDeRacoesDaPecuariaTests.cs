/*
 * Tests feed consumption in livestock: recomputing item totals from head counts, turning them into
 * stock exits priced at average cost, building a balanced accounting entry, and the errors
 * Contabiliza raises for the agricultural year and cost account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Estoques;
using Domain.Globais;
using Domain.interfaces;
using Domain.Pecuaria;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class ConsumoDeRacoesDaPecuariaTests
    {
        private static readonly DateTime Marco = new DateTime(2026, 3, 15);

        private static ConsumoDeRacoesDaPecuariaBO Consumo(IRepositorio repositorio, DateTime data, params ConsumoDeRacoesDaPecuariaDTO.Item[] itens)
        {
            // Place 20 carries cost center 41 in unit 3, which the first entry line picks up.
            repositorio.LocaisDePecuaria.Consulta(20).Returns(new LocalDePecuariaBO { Nome = "Retiro Sul", CentroDeCusto = new CentroDeCustoBO { Id = 41, IdUnidade = 3 } });
            // Id 88 becomes IdOrigem of each stock exit.
            var consumo = new ConsumoDeRacoesDaPecuariaBO { Repositorio = repositorio, Id = 88 };
            // Herd of 56 head: 8, 12, 5, 6, 3, 20 and 2 across the seven classes.
            consumo.Atualiza(new ConsumoDeRacoesDaPecuariaDTO
            {
                DataDeReferencia = data, IdLocalDeArmazenagem = 8, IdLocalDePecuaria = 20,
                NumeroDeBezerros = 8, NumeroDeBezerras = 12, NumeroDeNovilhos = 5, NumeroDeNovilhas = 6, NumeroDeBois = 3, NumeroDeVacas = 20, NumeroDeTouros = 2,
                Itens = itens.ToList()
            });
            return consumo;
        }

        private static ConsumoDeRacoesDaPecuariaDTO.Item PorVaca(int idItem, decimal porVaca, decimal consumoTotal = 1m) =>
            new ConsumoDeRacoesDaPecuariaDTO.Item { IdItemDeEstoque = idItem, ConsumoPorVaca = porVaca, ConsumoTotal = consumoTotal };

        [Fact]
        public void ConsumoCalculaPorCabecaBaixaEstoquesEContabilizaLancamentoEquilibrado()
        {
            var repositorio = Estoque.Repositorio();
            // Every item in storage place 8 costs 1.5 on average.
            repositorio.SaldosDeEstoque.ConsultaSaldoAtual(8, Arg.Any<int>(), null).Returns(new SaldoDeEstoqueBO { CustoMedio = 1.5m });
            repositorio.AnosAgricolas.Consulta(Marco).Returns(new AnoAgricolaBO { Id = 12, Ativo = true });
            var completo = new ConsumoDeRacoesDaPecuariaDTO.Item
            {
                IdItemDeEstoque = 1, ConsumoTotal = 1m, ConsumoPorBezerro = 1.25m, ConsumoPorBezerra = 1.5m, ConsumoPorNovilho = 2m,
                ConsumoPorNovilha = 2.1m, ConsumoPorBoi = 3m, ConsumoPorVaca = 2.5m, ConsumoPorTouro = 4m
            };

            // Item 1 uses all seven rates: 10 + 18 + 10 + 12.6 + 9 + 50 + 8 = 117.6, rounded to
            // 118. Item 2 is 20 × 1.1 = 22. Item 3 is sent with ConsumoTotal 0 and dropped; item 4
            // has rate 0 and stays with total 0.
            var consumo = Consumo(repositorio, Marco, completo, PorVaca(2, 1.1m), PorVaca(3, 5m, consumoTotal: 0m), PorVaca(4, 0m));
            var baixas = consumo.BaixaEstoques(66);
            var lancamento = consumo.Contabiliza(baixas);

            Assert.Equal(new[] { (1, 118), (2, 22), (4, 0) }, consumo.Itens.Select(i => (i.IdItemDeEstoque, i.ConsumoTotal)));
            // Only nonzero totals become exits, priced at quantity × 1.5: 177 and 33, none for
            // item 4.
            Assert.Equal(new[] { (1, 118m, 177m), (2, 22m, 33m) }, baixas.Select(m => (m.IdItem, m.Quantidade, m.Valor)));
            Assert.All(baixas, m => Assert.Equal(("SAIDA", Marco, 66, 8, 88), (m.Natureza, m.DataReferencia, m.IdUsuario, m.IdLocal, m.IdOrigem)));
            // Value 177 + 33 = 210 and quantity 118 + 22 = 140; the agricultural year id comes
            // from the year stubbed for Marco.
            Assert.Equal((210m, 140m, 12, 1), (lancamento.Valor.Value, lancamento.QuantidadeTotal, lancamento.IdAnoAgricola, lancamento.IdEmpresa));
            Assert.Equal(2, lancamento.Partidas.Count);
            // Both lines carry 140 and 210 in opposite value columns, so the entry balances; only
            // the first takes cost center and unit.
            Estoque.AssertaPartida(lancamento.Partidas[0], 501, 41, 3, 140m, 210m, null);
            Estoque.AssertaPartida(lancamento.Partidas[1], 301, null, null, 140m, null, 210m);
        }

        [Fact]
        public void ContabilizaRecusaDataForaDosAnosAgricolasAnoEncerradoEGrupoSemContaDeCusto()
        {
            var repositorio = Estoque.Repositorio();
            repositorio.AnosAgricolas.Consulta(new DateTime(2020, 1, 1)).Returns(new AnoAgricolaBO { Ativo = false, AnoFormatado = "2019/2020" });
            repositorio.AnosAgricolas.Consulta(Marco).Returns(new AnoAgricolaBO { Ativo = true });
            // A ready-made exit for item 4, so these checks run without BaixaEstoques.
            var baixa = new List<MovimentoDeEstoqueBO> { new MovimentoDeEstoqueBO { IdItem = 4, Valor = 20m } };

            // The year is checked before the cost account: 2030 has no agricultural year and 2020
            // maps to an inactive one, and only with an active year does the missing account of
            // item 4's group surface.
            Assert.EndsWith("2030 não cadastrado!",
                Assert.Throws<Exception>(() => Consumo(repositorio, new DateTime(2030, 1, 1), PorVaca(4, 1m)).Contabiliza(baixa)).Message);
            Assert.Equal("O ano 2019/2020 está encerrado!",
                Assert.Throws<Exception>(() => Consumo(repositorio, new DateTime(2020, 1, 1), PorVaca(4, 1m)).Contabiliza(baixa)).Message);
            Assert.Equal("Conta de custo não definida para o grupo de estoque Núcleos!",
                Assert.Throws<Exception>(() => Consumo(repositorio, Marco, PorVaca(4, 1m)).Contabiliza(baixa)).Message);
        }
    }
}
