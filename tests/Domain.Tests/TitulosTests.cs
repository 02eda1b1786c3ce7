/*
 * Tests for title payment and receipt objects against an NSubstitute repository. They check that
 * saving submits changes only on request, that supplier, client and receivable lookups go through
 * the repository and fail with specific messages, and that settling a receivable by advance builds
 * a balanced IRPF entry tied to the source accounting entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.interfaces;
using Domain.Vendas;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class TitulosTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh substitute and
        /// its `Received` counts start at zero.
        /// </summary>
        private readonly IRepositorio repositorio = Substitute.For<IRepositorio>();

        [Fact]
        public void PagamentoSalvaESoSubmeteQuandoPedido()
        {
            var pagamento = new PagamentoDeTituloBO(repositorio);

            // `Received` counts add up across calls, so after the second save `SalvaPagamento` has
            // been called twice while `SubmitChanges` has been called once.
            pagamento.Salva(false);
            repositorio.PagamentosDeTitulos.Received(1).SalvaPagamento(pagamento);
            repositorio.DidNotReceive().SubmitChanges();

            pagamento.Salva(true);
            repositorio.PagamentosDeTitulos.Received(2).SalvaPagamento(pagamento);
            repositorio.Received(1).SubmitChanges();
        }

        [Fact]
        public void PagamentoLeFornecedorEDocumentosDeOrigemDoRepositorio()
        {
            // Without a repository the document numbers are an empty list, not an error.
            Assert.Empty(new PagamentoDeTituloBO().NumerosDosDocumentosDeOrigem);

            var fornecedor = new ClienteFornecedorBO();
            repositorio.ClientesFornecedores.Consulta(5).Returns(fornecedor);
            repositorio.PagamentosDeTitulos.ListaNumerosDosDocumentosDeOrigem(12).Returns(new List<int> { 7, 8 });
            // Id 12 drives the document-number query and IdFornecedor 5 drives the supplier
            // lookup.
            var pagamento = new PagamentoDeTituloBO(repositorio) { Id = 12, IdFornecedor = 5 };

            Assert.Same(fornecedor, pagamento.Fornecedor);
            // The supplier that is looked up receives the payment's repository.
            Assert.Same(repositorio, fornecedor.Repositorio);
            Assert.Equal(new[] { 7, 8 }, pagamento.NumerosDosDocumentosDeOrigem);
            // A second read gives the same list, and the repository is queried only once, so the
            // list is cached.
            Assert.Equal(new[] { 7, 8 }, pagamento.NumerosDosDocumentosDeOrigem);
            repositorio.PagamentosDeTitulos.Received(1).ListaNumerosDosDocumentosDeOrigem(12);

            // After the Id changes the supplier is looked up again. The substitute has no answer
            // for 6, and that surfaces as "Fornecedor não encontrado!".
            pagamento.IdFornecedor = 6;
            var erro = Assert.Throws<Exception>(() => pagamento.Fornecedor);
            Assert.Equal("Fornecedor não encontrado!", erro.Message);
        }

        /// <summary>
        /// `CoeficienteDeRetencao` 1.015 turns the 1000 received into the 1015 IRPF total checked
        /// below.
        /// </summary>
        private RecebimentoDeTituloBO Recebimento() => new RecebimentoDeTituloBO
        {
            Repositorio = repositorio, IdCliente = 9, IdContaAReceber = 40, ValorPrincipal = 1000m, ValorRecebido = 1000m, CoeficienteDeRetencao = 1.015m
        };

        [Fact]
        public void RecebimentoLeClienteEContaAReceberOuRecusa()
        {
            var cliente = new ClienteFornecedorBO();
            var contaAReceber = new ContaAReceberBO();
            repositorio.ClientesFornecedores.Consulta(9).Returns(cliente);
            repositorio.ContasAReceber.Consulta(40).Returns(contaAReceber);
            var recebimento = Recebimento();

            Assert.Same(cliente, recebimento.Cliente);
            Assert.Same(contaAReceber, recebimento.ContaAReceber);
            Assert.Same(repositorio, contaAReceber.Repositorio);

            recebimento.IdCliente = 1;
            recebimento.IdContaAReceber = 41;
            Assert.Equal("Cliente não encontrado!", Assert.Throws<Exception>(() => recebimento.Cliente).Message);
            // Without a repository, reading the receivable fails before any lookup happens. The
            // not-found message includes the requested Id.
            Assert.Equal("Sem acesso ao repositório!", Assert.Throws<Exception>(() => new RecebimentoDeTituloBO { IdContaAReceber = 40 }.ContaAReceber).Message);
            Assert.Equal("Conta a receber 41 não encontrada!", Assert.Throws<Exception>(() => recebimento.ContaAReceber).Message);
        }

        [Fact]
        public void BaixaPorAdiantamentoGeraLancamentoIRPFBalanceadoLigadoAoLancamentoContabil()
        {
            // Accounting accounts 10 and 30 to 33 map to IRPF accounts 110 and 130 to 133. Account
            // 20, the client credit, has no setup and produces no IRPF line.
            repositorio.ContasAReceber.Consulta(40).Returns(new ContaAReceberBO { ValorPrincipal = 1000m, Fatura = new FaturaBO { ValorTotalLiquido = 2000m } });
            foreach (var id in new[] { 10, 30, 31, 32, 33 })
                repositorio.ContasContabeis.ConsultaConta(id).Returns(new ContaContabilBO { Id = id, IdContaIRPF = 100 + id });
            repositorio.Faturas.ListaRetencoesDeContaAReceber(40).Returns(new[] { 20m, 10m }.Select(v => new RetencaoDeContaAReceberDTO { IdContaContabil = 30, ValorDaRetencao = v }).ToList());
            // Three credits of 100 each on accounts 31 to 33 receive the credit side of the IRPF
            // entry.
            repositorio.CreditosDeContasAReceber.ListaCreditosDeContaAReceber(40).Returns(new[] { 31, 32, 33 }
                .Select(c => new CreditoDeContaAReceberDTO { IdLancamento = 200, IdPartida = 170 + c, IdContaContabil = c, IdImovelRural = 4, Valor = 100m }).ToList());
            var lancamento = new LancamentoContabilBO { DataReferencia = new DateTime(2026, 3, 1), Historico = "Baixa", IdEmpresa = 2, Valor = 1000m };
            lancamento.AdicionaPartida(new LancamentoContabilBO.Partida { IdContaContabil = 10, IdImovelRural = 4, ValorDebito = 1000m });
            lancamento.AdicionaPartida(new LancamentoContabilBO.Partida { IdContaContabil = 20, IdClienteFornecedor = 9, ValorCredito = 1000m });

            var irpf = Recebimento().ContabilizaBaixaDeContaAReceberPorAdiantamento(lancamento);

            Assert.Equal(1015m, irpf.Valor);
            Assert.Equal(irpf.Valor, irpf.Partidas.Sum(p => p.ValorDebito.GetValueOrDefault()));
            Assert.Equal(irpf.Valor, irpf.Partidas.Sum(p => p.ValorCredito.GetValueOrDefault()));
            // 1015 / 3 = 338.333…, so two lines get 338.33 and the last gets 338.34 to close the
            // total. On the debit side, the 1000 debit on account 10 plus 15 on account 130 also
            // makes 1015.
            Assert.Equal(new (int, decimal?, decimal?)[] { (110, 1000m, null), (130, 15m, null), (131, null, 338.33m), (132, null, 338.33m), (133, null, 338.34m) },
                irpf.Partidas.Select(p => (p.IdContaIRPF, p.ValorDebito, p.ValorCredito)));

            // These Ids are assigned after the IRPF entry was built, yet the entry reports them,
            // so it reads them from the source entry and its first debit.
            lancamento.Id = 77;
            lancamento.Debitos.First().Id = 501;

            Assert.Equal(77, irpf.IdOrigem);
            Assert.Equal((77, 501), (irpf.Partidas[0].IdLancamentoProvisao, irpf.Partidas[0].IdPartidaProvisao));
        }
    }
}
