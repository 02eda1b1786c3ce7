/*
 * Tests for the purchase requisition business object. They cover how an update merges its item
 * list, which input an update refuses, which situation changes are allowed, and how the
 * requisition's items are linked to and unlinked from purchase order items. Each test builds its
 * requisition through the `Requisicao` helper and its update input through `Dto`, which always
 * uses the title "Safra". Each expected refusal goes through `Recusa`, which checks only the
 * message of the thrown `Exception`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.interfaces;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class RequisicaoDeCompraTests
    {
        /// <summary>
        /// Starting situation for most tests. The refusal messages below quote the current
        /// situation by this same text.
        /// </summary>
        const string Aguardando = "Aguardando aprovação";
        /// <summary>
        /// A fixed date keeps the date assertions deterministic.
        /// </summary>
        static readonly DateTime Hoje = new DateTime(2026, 1, 5);

        /// <summary>
        /// Items enter through `AdicionaItens`, so the requisition itself takes ownership of them
        /// before the test acts.
        /// </summary>
        static RequisicaoDeCompraBO Requisicao(string situacao, params RequisicaoDeCompraBO.Item[] itens)
        {
            var requisicao = new RequisicaoDeCompraBO { Situacao = situacao };
            requisicao.AdicionaItens(itens);
            return requisicao;
        }

        static RequisicaoDeCompraDTO Dto(DateTime data, int idEmpresa, string situacao, params RequisicaoDeCompraDTO.Item[] itens) =>
            new RequisicaoDeCompraDTO { Data = data, IdEmpresa = idEmpresa, Situacao = situacao, Titulo = "Safra", Itens = itens.ToList() };

        /// <summary>
        /// `Assert.Throws` matches the exact type `Exception`, not a subclass. `TrimEnd` means
        /// trailing whitespace in the thrown message does not fail the comparison.
        /// </summary>
        static void Recusa(string mensagem, Action acao) => Assert.Equal(mensagem, Assert.Throws<Exception>(acao).Message.TrimEnd());

        [Fact]
        public void AtualizaMantemItensPeloIdAcrescentaNovosEPassaIdERepositorioAosItens()
        {
            // Kept in a variable so the test can check that the same instance survives the update.
            var ureia = new RequisicaoDeCompraBO.Item { Id = 1, NomeDoItem = "Ureia" };
            var requisicao = Requisicao(Aguardando, ureia, new RequisicaoDeCompraBO.Item { Id = 2, NomeDoItem = "Diesel" },
                new RequisicaoDeCompraBO.Item { NomeDoItem = "Óleo" }, new RequisicaoDeCompraBO.Item { NomeDoItem = "Filtro" });

            // The DTO keeps only Id 1 and adds one item without an Id. Diesel (Id 2) and both
            // unsaved items drop out, Ureia is changed in place, and Graxa is appended, giving
            // "Ureia 46%:7", "Graxa:2".
            requisicao.Atualiza(Dto(Hoje, 1, Aguardando,
                new RequisicaoDeCompraDTO.Item { Id = 1, NomeDoItem = "Ureia 46%", Quantidade = 7 },
                new RequisicaoDeCompraDTO.Item { NomeDoItem = "Graxa", Quantidade = 2 }));

            Assert.Equal(Hoje, requisicao.Data);
            Assert.Equal("Safra", requisicao.Titulo);
            Assert.Same(ureia, requisicao.Itens[0]);
            Assert.Equal(new[] { "Ureia 46%:7", "Graxa:2" }, requisicao.Itens.Select(i => i.NomeDoItem + ":" + i.Quantidade));

            // Id and repository are set only after the update, yet every item reports them, so
            // items read these values from their requisition.
            var repositorio = Substitute.For<IRepositorio>();
            requisicao.Id = 10;
            requisicao.Repositorio = repositorio;
            Assert.All(requisicao.Itens, i =>
            {
                Assert.Equal(10, i.IdRequisicaoDeCompra);
                Assert.Same(repositorio, i.Repositorio);
            });
        }

        [Fact]
        public void AtualizaRecusaDataInvalidaEmpresaAusenteESaidaDaSituacaoCancelada()
        {
            var aberta = Requisicao(Aguardando);
            var cancelada = Requisicao("Cancelada");

            // A date of 1753-01-01 is refused as an invalid issue date.
            Recusa("Data de emissão inválida!", () => aberta.Atualiza(Dto(new DateTime(1753, 1, 1), 1, Aguardando)));
            // IdEmpresa 0 counts as no company given.
            Recusa("Empresa não informada!", () => aberta.Atualiza(Dto(Hoje, 0, Aguardando)));
            // A cancelled requisition cannot move to another situation. Updating it with
            // "Cancelada" again is accepted and still applies the new data.
            Recusa("Alteração de situação não permitida!", () => cancelada.Atualiza(Dto(Hoje, 1, "Aprovada")));

            cancelada.Atualiza(Dto(Hoje, 1, "Cancelada"));
            Assert.Equal(Hoje, cancelada.Data);
        }

        [Fact]
        public void AprovaAtendeECancelaSomenteNasSituacoesPermitidas()
        {
            // Item 1 is linked to order item 100, so the requisition starts out related to an
            // order.
            var requisicao = Requisicao(Aguardando, new RequisicaoDeCompraBO.Item { Id = 1, IdItemDeOrdem = 100 }, new RequisicaoDeCompraBO.Item { Id = 2 });

            // Marking as completely attended needs the approved situation. The refusal wording
            // differs between `Aprova` and the other operations.
            Recusa("Operação não permitida para requisição na situação 'Aguardando aprovação'!", requisicao.AtribuiSituacaoCompletamenteAtendida);
            requisicao.Aprova();
            Assert.True(requisicao.IsAprovada);
            Recusa("Operação não permitida para requisições que se encontram na situação 'Aprovada'!", requisicao.Aprova);
            requisicao.AtribuiSituacaoCompletamenteAtendida();
            Assert.True(requisicao.IsCompletamenteAtendida);

            requisicao.Cancela();
            Assert.True(requisicao.IsCancelada);
            // Cancelling drops the relation to purchase orders, even though item 1 was linked
            // before.
            Assert.False(requisicao.IsRelacionadaAOrdensDeCompras);
            Recusa("Requisição já cancelada anteriormente!", requisicao.Cancela);
            Recusa("Operação não permitida para requisição na situação 'Cancelada'!", requisicao.AtribuiSituacaoCompletamenteAtendida);
        }

        [Fact]
        public void VinculaSoOsItensDestaRequisicaoEDesvinculaSoOsDaOrdem()
        {
            // Requisition 10 holds items 1 and 2. Order item 100 lists item 1 of requisition 10
            // and item 2 of requisition 11, so only item 1 should match.
            var requisicao = Requisicao("Aprovada", new RequisicaoDeCompraBO.Item { Id = 1 }, new RequisicaoDeCompraBO.Item { Id = 2 });
            requisicao.Id = 10;
            var ordem = new OrdemDeCompraBO
            {
                Itens = new List<OrdemDeCompraBO.Item>
                {
                    new OrdemDeCompraBO.Item { Id = 100, ItensDeRequisicoes = new List<RequisicaoDeCompraBO.Item>
                    {
                        new RequisicaoDeCompraBO.Item { Id = 1, IdRequisicaoDeCompra = 10 },
                        new RequisicaoDeCompraBO.Item { Id = 2, IdRequisicaoDeCompra = 11 },
                    } },
                    new OrdemDeCompraBO.Item { Id = 101 },
                }
            };

            // Matching needs both the item Id and `IdRequisicaoDeCompra`. Order item 101 has no
            // requisition items and links nothing.
            requisicao.VinculaOrdemDeCompra(ordem);
            Assert.Equal(new int?[] { 100, null }, requisicao.Itens.Select(i => i.IdItemDeOrdem));

            // Item 2 now points to an item outside this order. `Desvincula` clears only links to
            // this order's items, leaving null, 200.
            requisicao.Itens[1].IdItemDeOrdem = 200;
            requisicao.DesvinculaOrdemDeCompra(ordem);
            Assert.Equal(new int?[] { null, 200 }, requisicao.Itens.Select(i => i.IdItemDeOrdem));
        }
    }
}
