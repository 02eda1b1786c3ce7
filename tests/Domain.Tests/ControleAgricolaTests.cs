/*
 * Tests agricultural-control objects: reconciling labor-record items by Id on update, passing Id
 * and repository down to current items, copying a soil analysis with one notification per changed
 * property, and the budget filter level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ControleAgricola;
using Domain.dto;
using Domain.interfaces;
using NSubstitute;
using Xunit;
using Apontamento = Domain.ControleAgricola.ApontamentoDeMaoDeObraBO;

namespace Domain.Tests
{
    public class ControleAgricolaTests
    {
        /// <summary>
        /// Four items, then an update keeping Id 1 and adding an Id 0 item; returns the record with
        /// the kept and removed originals.
        /// </summary>
        private static (Apontamento, Apontamento.Item, Apontamento.Item) ApontamentoAtualizado()
        {
            var mantido = new Apontamento.Item { Id = 1, IdFuncionario = 7, HorasTrabalhadas = 8 };
            var retirado = new Apontamento.Item { Id = 2, IdFuncionario = 8, HorasTrabalhadas = 4 };
            var apontamento = new Apontamento();
            // Item 2 and the two Id 0 items are absent from the DTO and end up removed.
            apontamento.AdicionaItens(new[] { mantido, retirado, new Apontamento.Item { IdFuncionario = 5 }, new Apontamento.Item { IdFuncionario = 6 } });
            apontamento.Atualiza(new ApontamentoDeMaoDeObraDTO
            {
                DataDeReferencia = new DateTime(2026, 3, 2),
                IdOrdemDeServico = 9,
                Itens = new List<ApontamentoDeMaoDeObraDTO.Item>
                {
                    new ApontamentoDeMaoDeObraDTO.Item { Id = 1, IdFuncionario = 7, HorasTrabalhadas = 6 },
                    new ApontamentoDeMaoDeObraDTO.Item { IdFuncionario = 9, HorasTrabalhadas = 2.5m }
                }
            });
            return (apontamento, mantido, retirado);
        }

        [Fact]
        public void AtualizaApontamentoMantemItensPeloIdEAdicionaOsNovos()
        {
            var (apontamento, mantido, _) = ApontamentoAtualizado();

            Assert.Equal((new DateTime(2026, 3, 2), 9), (apontamento.DataDeReferencia, apontamento.IdOrdemDeServico));
            // The kept item is the same instance, now 6 hours, followed by the DTO's new item with
            // Id 0; invariant formatting writes 2.5 with a dot.
            Assert.Same(mantido, apontamento.Itens[0]);
            Assert.Equal(new[] { "1/7/6", "0/9/2.5" },
                apontamento.Itens.Select(i => FormattableString.Invariant($"{i.Id}/{i.IdFuncionario}/{i.HorasTrabalhadas}")));
        }

        [Fact]
        public void IdERepositorioDoApontamentoChegamAosItensMasNaoAoRetirado()
        {
            var (apontamento, _, retirado) = ApontamentoAtualizado();
            var repositorio = Substitute.For<IRepositorio>();

            apontamento.Id = 33;
            apontamento.Repositorio = repositorio;

            Assert.All(apontamento.Itens, i => Assert.Equal((33, repositorio), (i.IdApontamento, i.Repositorio)));
            // The removed item keeps Id 0 and no repository: propagation reaches only current
            // items.
            Assert.Equal((0, null), (retirado.IdApontamento, retirado.Repositorio));
        }

        [Fact]
        public void AtualizaAnaliseDeSoloCopiaOsValoresENotificaUmaVezCadaMudanca()
        {
            var dto = new AnaliseDeSoloMacroDTO
            {
                IdTalhao = 1, DataDaAmostragem = new DateTime(2026, 1, 5), DataDoLaudo = new DateTime(2026, 1, 20), IdLaboratorio = 2,
                NumeroDaAmostra = "AM-7", Profundidade = 20, NumeroDoLaboratorio = 3, PhCaCl2 = 5.1m, PhSmp = 6.2m, Hal = 3.3m, Al = 0.4m, C = 1.1m,
                N = 1.2m, Mo = 1.3m, PMehlich = 1.4m, PResina = 1.5m, K = 1.6m, Ca = 2.2m, Mg = 1.7m, S = 1.8m, Ctc = 1.9m, V = 60m, TimeStamp = new byte[] { 4 }
            };
            var analise = new AnaliseDeSoloMacroBO();
            var mudancas = new List<string>();
            analise.PropertyChanged += (s, e) => mudancas.Add(e.PropertyName);

            analise.Atualiza(dto);
            // The second call, with equal values, must raise nothing more.
            analise.Atualiza(dto);

            var propriedades = typeof(AnaliseDeSoloMacroDTO).GetProperties();
            // Each DTO property is checked against the same-named BO property, so a BO missing one
            // fails here.
            Assert.All(propriedades, p => Assert.Equal(p.GetValue(dto), typeof(AnaliseDeSoloMacroBO).GetProperty(p.Name).GetValue(analise)));
            // Expected notifications are the DTO property names in reflection order minus
            // TimeStamp, each once, so the BO must raise them in that order.
            Assert.Equal(propriedades.Select(p => p.Name).Where(n => n != "TimeStamp"), mudancas);
        }

        [Fact]
        public void NivelDoFiltroDeOrcamentoEOperacionalOuTatico()
        {
            // IsOperacional true gives OPERACIONAL; the default false gives TATICO.
            Assert.Equal("OPERACIONAL", new FiltroOrcamentoAgricolaDTO.FiltroDTO { IsOperacional = true }.Nivel);
            Assert.Equal("TATICO", new FiltroOrcamentoAgricolaDTO.FiltroDTO().Nivel);
        }
    }
}
