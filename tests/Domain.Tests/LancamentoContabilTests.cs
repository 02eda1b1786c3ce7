/*
 * Tests how LancamentoContabilBO consolidates partidas and validates an entry. Partidas are added
 * through AdicionaPartida, then ConsolidaPartidas merges them and Valida checks the result.
 */
using System;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Xunit;

namespace Domain.Tests
{
    public class LancamentoContabilTests
    {
        /// <summary>
        /// Each tuple holds account, cost centre, business unit, quantity, debit and credit, and
        /// becomes one Partida.
        /// </summary>
        private static LancamentoContabilBO Lancamento(params (int conta, int? centro, int? unidade, decimal quantidade, decimal? debito, decimal? credito)[] partidas)
        {
            var lancamento = new LancamentoContabilBO();
            foreach (var p in partidas)
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida
                {
                    IdContaContabil = p.conta, IdCentroDeCustos = p.centro, IdUnidadeDeNegocios = p.unidade,
                    Quantidade = p.quantidade, ValorDebito = p.debito, ValorCredito = p.credito
                });
            return lancamento;
        }

        [Fact]
        public void ConsolidaPartidasDaMesmaContaCentroDeCustosEUnidadeDeNegocios()
        {
            // Debit partidas on the same account, centre and unit merge with summed quantities:
            // (1,2,3) becomes qty 3, debit 15. The two credits on account 9 merge into 19. The
            // credit on (1,2,3) stays apart from the debit with that key. Merged partidas keep
            // first-seen order. Debits 15 + 5 + 4 equal credits 19 + 5, so Valida passes.
            var lancamento = Lancamento((1, 2, 3, 1m, 10m, null), (1, 2, 4, 2m, 5m, null), (1, 2, 3, 2m, 5m, null),
                                        (1, 5, 3, 1m, 4m, null), (9, null, null, 0m, null, 12m), (9, null, null, 0m, null, 7m), (1, 2, 3, 0m, null, 5m));

            lancamento.ConsolidaPartidas();
            lancamento.Valida();

            Assert.Equal(new (int, int?, int?, decimal, decimal?, decimal?)[] { (1, 2, 3, 3m, 15m, null), (1, 2, 4, 2m, 5m, null), (1, 5, 3, 1m, 4m, null), (9, null, null, 0m, null, 19m), (1, 2, 3, 0m, null, 5m) },
                lancamento.Partidas.Select(p => (p.IdContaContabil, p.IdCentroDeCustos, p.IdUnidadeDeNegocios, p.Quantidade, p.ValorDebito, p.ValorCredito)));
        }

        [Fact]
        public void ValidaRecusaLancamentoDesequilibradoEPartidaSemConta()
        {
            // Account 0 counts as missing, and a debit of 10 against a credit of 9.99 is
            // unbalanced. Both errors land in one message, with the missing account first.
            var erro = Assert.Throws<Exception>(() => Lancamento((0, 2, 3, 1m, 10m, null), (9, null, null, 0m, null, 9.99m)).Valida());

            Assert.StartsWith("Partida sem conta contábil!", erro.Message);
            Assert.Contains("diferente do total dos créditos", erro.Message);
        }
    }
}
