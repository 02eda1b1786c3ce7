/*
 * Tests how FaturaFactory builds invoice DTOs from outgoing fiscal notes and from debit notes,
 * with IRepositorio mocked by NSubstitute. The static helpers build a grain sale contract, note
 * items, delivery confirmations and notes. Cria wires those into the mock and calls the factory.
 * The tests check the invoice items, the totals, the installments (duplicatas) and the exact
 * message of each refusal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using Domain.Estoques;
using Domain.Financeiro;
using Domain.Globais;
using Domain.interfaces;
using Domain.Servicos;
using Domain.Vendas;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class FaturaFactoryTests
    {
        /// <summary>
        /// noDestino flips both weighing flags, so exactly one of them is true. The price of 1.25
        /// per kg and the gross value of 2250.10 drive the expected prices and totals below.
        /// </summary>
        static ContratoDeVendaDeGraosBO Contrato(bool noDestino = false) => new ContratoDeVendaDeGraosBO
        {
            Id = 5, Numero = "CT-5", IsPesoEClassificacaoNaOrigem = !noDestino, IsPesoEClassificacaoNoDestino = noDestino,
            PrecoPorKg = 1.25m, VolumeNegociado = 30, ValorTotalBruto = 2250.10m
        };

        /// <summary>
        /// Each item is worth quantidade * 100 and uses a unit of 60 kg per SC. The contract id
        /// comes from idContrato when given, else from the contract object. So Item(10, idContrato:
        /// 6) is linked to contract 6 without carrying a contract.
        /// </summary>
        static NotaFiscalDeSaidaBO.Item Item(decimal quantidade, ContratoDeVendaDeGraosBO contrato = null, int? idContrato = null) => new NotaFiscalDeSaidaBO.Item
        {
            Quantidade = quantidade, ValorLiquido = quantidade * 100, ContratoDeVendaDeGraos = contrato, IdContratoDeVendaDeGraos = idContrato ?? contrato?.Id,
            UnidadeDeMedida = new UnidadeDeMedidaBO { Abreviatura = "SC", FatorDeConversaoParaKg = 60 }
        };

        /// <summary>
        /// Each (contrato, quantidade) tuple becomes one ApropriacaoPorContrato, which splits the
        /// confirmed quantity among contracts.
        /// </summary>
        static ConfirmacaoDeEntregaBO.Item Confirmacao(decimal quantidade, params (int contrato, decimal quantidade)[] apropriacoes) => new ConfirmacaoDeEntregaBO.Item
        {
            Quantidade = quantidade, ValorTotal = quantidade * 100,
            ApropriacoesAContratos = apropriacoes.Select(a => new ConfirmacaoDeEntregaBO.ApropriacaoPorContrato { IdContrato = a.contrato, Quantidade = a.quantidade }).ToList()
        };

        /// <summary>
        /// The id doubles as the note number and as the March 2026 day of issue. Notes start with
        /// DispensaConfirmacao true and with empty invoice lists, so by default they are neither
        /// awaiting confirmation nor already invoiced.
        /// </summary>
        static NotaFiscalDeSaidaBO Nota(int id, params NotaFiscalDeSaidaBO.Item[] itens) => new NotaFiscalDeSaidaBO
        {
            Id = id, NumeroNotaFiscal = id.ToString(), DataDeEmissao = new DateTime(2026, 3, id, 15, 0, 0), IdEmpresa = 1, IdCliente = 2, IdAnoAgricola = 3,
            DispensaConfirmacao = true, ValorLiquido = itens.Sum(i => i.ValorLiquido), Itens = itens.ToList(), IdsFaturas = new List<int>(), Faturas = new List<FaturaBO>(),
            Empresa = new EmpresaBO { Nome = "Fazenda" }, Cliente = new ClienteFornecedorBO { Nome = "Cerealista" }, AnoAgricola = new AnoAgricolaBO { AnoFormatado = "2025/2026" }
        };

        /// <summary>
        /// The mock returns the given notes for any id list and returns contract only for id 5. It
        /// answers the VERTICAL parameter with "Pecuária" unless told otherwise.
        /// </summary>
        static FaturaDTO Cria(int? idContrato, NotaFiscalDeSaidaBO[] notas, ContratoDeVendaDeGraosBO contrato = null, string vertical = "Pecuária")
        {
            var repositorio = Substitute.For<IRepositorio>();
            repositorio.NotasFiscaisDeSaida.Lista(Arg.Any<IEnumerable<int>>()).Returns(notas.ToList());
            repositorio.ContratosDeVendaDeGraos.Consulta(5).Returns(contrato);
            repositorio.ParametrosDeSistema.ValorDeParametro("VERTICAL").Returns(vertical);
            return new FaturaFactory(repositorio).CriaFaturaDeNotasFiscaisDeSaida(notas.Select(n => n.Id), idContrato);
        }

        /// <summary>
        /// Assert.Throws matches the exact type Exception, so a subclass thrown by the factory
        /// would fail these checks.
        /// </summary>
        static void Recusa(string mensagem, Action acao) => Assert.Equal(mensagem, Assert.Throws<Exception>(acao).Message);

        [Fact]
        public void CriaFaturaDeNotasSemContratoComUmItemPorNotaEDuplicataUnica()
        {
            // This note needs confirmation. Its first item was confirmed at 19 of 20, and its
            // second item has no confirmation item. The expected quantity 24 is 19 + 5, and the
            // expected value 1900 comes from the confirmation's ValorTotal rather than from the
            // items' 2500.
            var confirmada = Nota(2, Item(20), Item(5));
            confirmada.DispensaConfirmacao = false;
            confirmada.Itens[0].ItemDeConfirmacaoDeEntrega = Confirmacao(19);
            confirmada.ConfirmacaoDeEntrega = new ConfirmacaoDeEntregaBO { ValorTotal = 1900 };

            var fatura = Cria(null, new[] { Nota(1, Item(10)), confirmada });

            Assert.Equal(new[] { "NOTA FISCAL 1|1|10|1000|SC", "NOTA FISCAL 2|2|24|1900|SC" },
                fatura.Itens.Select(i => $"{i.Especificacao}|{i.IdOrigem}|{i.Quantidade}|{i.ValorLiquido}|{i.UnidadeDeMedida}"));
            // The expected date is note 2's issue date with its 15:00 time dropped.
            Assert.Equal(("Fazenda", "Cerealista", new DateTime(2026, 3, 2)), (fatura.NomeDaEmpresa, fatura.NomeDoCliente, fatura.DataDeEmissao));
            // The totals add up as 1000 + 1900 = 2900 and 10 + 24 = 34.
            Assert.Equal((2900m, 34m), (fatura.ValorTotalLiquido, fatura.QuantidadeTotal));
            var duplicata = Assert.Single(fatura.Duplicatas);
            Assert.Equal(("1/1", 2900m), (duplicata.NumeroParcela, duplicata.Valor));
        }

        [Fact]
        public void CriaFaturaDoContratoComPrecoPorKgAjustadaAoValorDoContratoEDuplicatasDasParcelas()
        {
            // Three monthly installments of 10 each cover the contract volume of 30.
            var contrato = Contrato();
            contrato.Parcelas = new[] { 4, 5, 6 }.Select(m => new ContratoDeVendaDeGraosBO.Parcela { Data = new DateTime(2026, m, 1), Quantidade = 10 }).ToList();

            var fatura = Cria(5, new[] { Nota(1, Item(10, contrato)), Nota(2, Item(20, contrato)) }, contrato);

            // 75 per SC is 1.25 per kg * 60 kg. The first item gets 10 * 75 = 750.00. The last
            // item absorbs the difference up to the contract value, 2250.10 - 750 = 1500.10, which
            // is 75.005 for 20 units.
            Assert.Equal(new[] { "1|10|75.00|750.00|5", "2|20|75.005|1500.10|5" },
                fatura.Itens.Select(i => $"{i.IdOrigem}|{i.Quantidade}|{i.PrecoUnitario}|{i.ValorBruto}|{i.IdContrato}"));
            Assert.Equal(2250.10m, fatura.ValorTotalLiquido);
            Assert.Equal(1500.10m, fatura.Itens.Last().ValorLiquido);
            Assert.Equal(new[] { "1/3", "2/3", "3/3" }, fatura.Duplicatas.Select(d => d.NumeroParcela));
            Assert.Equal(new DateTime(2026, 6, 1), fatura.Duplicatas[2].DataVencimento);
            // Each installment is worth its share of the contract value, 10/30 of 2250.10. The
            // last one is only checked through the sum, which must equal 2250.10 exactly.
            var terco = 2250.10m * (10 / 30m);
            Assert.Equal(new[] { terco, terco }, fatura.Duplicatas.Take(2).Select(d => d.Valor));
            Assert.Equal(2250.10m, fatura.Duplicatas.Sum(d => d.Valor));
        }

        [Fact]
        public void SemIdDoContratoUsaOContratoDaPrimeiraNotaESuasApropriacoes()
        {
            var origem = Contrato();
            // No contract id is passed and the mock returns no contract here, so the contract is
            // taken from the first note's items. The total becomes the contract's 2250.10 instead
            // of the items' 1000 + 2000.
            Assert.Equal(2250.10m, Cria(null, new[] { Nota(1, Item(10, origem)), Nota(2, Item(20, origem)) }).ValorTotalLiquido);

            // For a contract weighed at destination, only the quantities appropriated to contract
            // 5 count. That is 25 from the first item plus 4 from the item linked to contract 6,
            // so 29 * 75 = 2175.
            var doContrato = Item(30, Contrato(noDestino: true));
            doContrato.ItemDeConfirmacaoDeEntrega = Confirmacao(30, (5, 25), (6, 5));
            var deOutroContrato = Item(10, idContrato: 6);
            deOutroContrato.ItemDeConfirmacaoDeEntrega = Confirmacao(10, (5, 4), (6, 6));
            var nota = Nota(1, doContrato, deOutroContrato);
            nota.DispensaConfirmacao = false;

            var fatura = Cria(null, new[] { nota });

            Assert.Equal((29m, 2175m), (fatura.QuantidadeTotal, fatura.ValorTotalLiquido));
        }

        [Fact]
        public void RecusaNotasQueNaoPodemSerFaturadas()
        {
            // The change is applied to the second note, so each check must inspect every note, not
            // only the first.
            NotaFiscalDeSaidaBO[] Duas(Action<NotaFiscalDeSaidaBO> muda, ContratoDeVendaDeGraosBO contrato = null)
            {
                var notas = new[] { Nota(1, Item(10, contrato)), Nota(2, Item(20, contrato)) };
                muda(notas[1]);
                return notas;
            }
            Recusa("Operação não permitida para notas fiscais-fatura!", () => Cria(null, Duas(n => n.Tipo = TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura)));
            Recusa("Operação não permitida para notas canceladas!", () => Cria(null, Duas(n => n.SituacaoNFe = "Cancelada")));
            Recusa("Operação não permitida para notas rejeitadas!", () => Cria(null, Duas(n => n.SituacaoNFe = "Rejeitada")));
            Recusa("Operação não permitida para notas de emitentes diferentes!", () => Cria(null, Duas(n => n.IdEmpresa = 9)));
            Recusa("Operação não permitida para notas de destinatários diferentes!", () => Cria(null, Duas(n => n.IdCliente = 9)));
            // Differing agricultural years are refused only when VERTICAL is "Agrícola". Under the
            // default "Pecuária", the next line shows the same notes accepted.
            Recusa("Operação não permitida para notas de anos agrícola diferentes!", () => Cria(null, Duas(n => n.IdAnoAgricola = 9), vertical: "Agrícola"));
            Assert.Equal(2, Cria(null, Duas(n => n.IdAnoAgricola = 9)).Itens.Count);
            Recusa("Operação não permitida para notas já faturadas!", () => Cria(null, Duas(n => n.IdsFaturas.Add(7))));

            // IdsFaturas is empty here, yet the note counts as invoiced. An existing invoice
            // already holds item 1 with the 25 units appropriated to contract 5.
            var destino = Contrato(noDestino: true);
            var apropriada = Nota(1, Item(30, destino));
            apropriada.Itens[0].ItemDeConfirmacaoDeEntrega = Confirmacao(30, (5, 25));
            apropriada.Faturas.Add(new FaturaBO { Itens = new List<FaturaBO.Item> { new FaturaBO.Item { IdOrigem = 1, Quantidade = 25 } } });
            Recusa("Operação não permitida para notas já faturadas!", () => Cria(5, new[] { apropriada }, destino));

            var contrato = Contrato();
            // Only the first item of the second note loses its link to the contract, being null in
            // one case and another contract in the other. Both are refused with the same message.
            Recusa("Nota não vinculada ao contrato CT-5!", () => Cria(5, Duas(n => n.Itens[0].IdContratoDeVendaDeGraos = null, contrato), contrato));
            Recusa("Nota não vinculada ao contrato CT-5!", () => Cria(5, Duas(n => n.Itens[0].IdContratoDeVendaDeGraos = 6, contrato), contrato));
            // A unit with no conversion factor blocks the per-kg price calculation, so it is
            // refused.
            Recusa("A unidade de medida TN não contém o fator de conversão para Kg!",
                () => Cria(5, Duas(n => n.Itens[0].UnidadeDeMedida = new UnidadeDeMedidaBO { Abreviatura = "TN" }, contrato), contrato));
            // The flag is set on the shared contract after the earlier checks, so only the last
            // check sees an unfixed price.
            contrato.IsPrecoAFixar = true;
            Recusa("O preço do contrato não foi fixado!", () => Cria(5, Duas(n => { }, contrato), contrato));
        }

        [Fact]
        public void CriaFaturaDeNotasDeDebitoComUmItemPorNotaERecusaNotaNaoEncontrada()
        {
            // The two debit notes, 41 and 42, are worth 150.5 and 49.5. The company name is read
            // from RazaoSocial here, whereas fiscal notes use Nome.
            var repositorio = Substitute.For<IRepositorio>();
            var cliente = new ClienteFornecedorBO { Nome = "Vizinho" };
            repositorio.NotasDeDebito.ListaNotas(Arg.Any<IEnumerable<int>>()).Returns(new[] { 150.5m, 49.5m }.Select((v, i) => new NotaDeDebitoBO
                { Id = 41 + i, IdEmpresa = 1, IdCliente = 2, ValorTotal = v, Empresa = new EmpresaBO { RazaoSocial = "Fazenda Ltda" }, Cliente = cliente }).ToList());
            var fabrica = new FaturaFactory(repositorio);

            var fatura = fabrica.CriaFaturaDeNotasDeDebito(new[] { 41, 42 });

            Assert.Equal(("Servicos", "Fazenda Ltda", "Vizinho"), (fatura.TipoDeFatura, fatura.NomeDaEmpresa, fatura.NomeDoCliente));
            // Each debit note becomes one item of quantity 1 valued at its ValorTotal.
            Assert.Equal(new[] { "41|1|150.5", "42|1|49.5" }, fatura.Itens.Select(i => $"{i.IdOrigem}|{i.Quantidade}|{i.ValorLiquido}"));
            Assert.Equal((200m, 200m), (fatura.ValorTotalBruto, fatura.ValorTotalLiquido));
            var duplicata = Assert.Single(fatura.Duplicatas);
            Assert.Equal(("1/1", 200m), (duplicata.NumeroParcela, duplicata.Valor));
            // The mock returns the same two notes for any id list, so asking for three ids leaves
            // 43 unmatched.
            Recusa("Uma ou mais notas de débito não foram encontradas!", () => fabrica.CriaFaturaDeNotasDeDebito(new[] { 41, 42, 43 }));
        }
    }
}
