/*
 * Tests RemessaDePagamentosFactory, which turns a current account and a payment authorization into
 * a bank payment file. The file has a header, deposit batches and boleto batches, each with
 * numbered records and a trailer, and a file trailer. The second test checks the messages for
 * authorizations the factory refuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Financeiro;
using Domain.Globais;
using Xunit;

namespace Domain.Tests
{
    public class RemessaDePagamentosTests
    {
        private static readonly BancoBO BB = new BancoBO { Codigo = "001", Nome = "Banco do Brasil" };
        private static readonly BancoBO Itau = new BancoBO { Codigo = "341", Nome = "Itaú" };
        private static readonly MunicipioBO Cascavel = new MunicipioBO { Nome = "Cascavel", Estado = new UnidadeDaFederacaoBO { Sigla = "PR" } };

        /// <summary>
        /// The agency "1234-5" and account "98765-4" are expected to split into number and check
        /// digit in the file header. comEndereco false leaves the company without a head-office
        /// address.
        /// </summary>
        private static ContaCorrenteBO Conta(string convenio = "123456", bool comEndereco = true) => new ContaCorrenteBO
        {
            Banco = BB, CodigoDoConvenioDePagamentos = convenio, CodigoAgencia = "1234-5", Numero = "98765-4",
            Empresa = new EmpresaBO
            {
                RazaoSocial = "Agro Ltda", IsJuridica = true, CnpjCpf = "12.345.678/0001-90",
                EnderecoDaSede = comEndereco ? new EnderecoBO { Logradouro = "Rua A", Numero = "100", Cep = "85800-000", Municipio = Cascavel } : null
            }
        };

        /// <summary>
        /// A null bank leaves ContasCorrentes null, which is the case refused for deposits.
        /// </summary>
        private static ClienteFornecedorBO Fornecedor(string nome, BancoBO banco) => new ClienteFornecedorBO
        {
            Nome = nome, Juridica = true, CnpjCpf = "11.111.111/0001-11", Logradouro = "Rua B", Numero = "S/N", Cep = "85000-000", Municipio = Cascavel,
            ContasCorrentes = banco == null ? null : new List<ContaCorrenteBO> { new ContaCorrenteBO { Banco = banco, CodigoAgencia = "4321-0", Numero = "555-1" } }
        };

        /// <summary>
        /// The supplier id defaults to the title id. Passing idFornecedor makes two titles share
        /// one supplier.
        /// </summary>
        private static AutorizacaoDePagamentoBO.Item Item(int id, ClienteFornecedorBO fornecedor, string forma, decimal valor, string barras = null, int? idFornecedor = null, int dia = 20) => new AutorizacaoDePagamentoBO.Item
        {
            IdAutorizacao = 3, IdContaAPagar = id, ValorAutorizado = valor,
            ContaAPagar = new ContaAPagarBO { Id = id, IdFornecedor = idFornecedor ?? id, Fornecedor = fornecedor, FormaDeCobranca = forma, CodigoDeBarras = barras, ValorPrincipal = valor, DataVencimento = new DateTime(2026, 2, dia) }
        };

        private static AutorizacaoDePagamentoBO Autorizacao(ContaCorrenteBO conta, params AutorizacaoDePagamentoBO.Item[] itens) =>
            new AutorizacaoDePagamentoBO { DataDeReferencia = new DateTime(2026, 2, 10), ContaCorrente = conta, Itens = itens.ToList() };

        [Fact]
        public void CriaQuatroLotesNumeradosComRegistrosERodapes()
        {
            var conta = Conta();
            // The header is expected to carry 7, the number after the account's last file number
            // of 6.
            conta.NumeroDoArquivoDePagamentos = 6;
            var fornecedorBB = Fornecedor("Forn BB", BB);
            // Titles 1 and 5 are deposits to the same supplier and bank. They are expected to
            // merge into one deposit of 150, due on the earlier day, the 15th. Title 2 is a
            // deposit to another bank. Titles 3 and 4 are boletos whose barcodes start with
            // different bank codes.
            var autorizacao = Autorizacao(conta,
                Item(1, fornecedorBB, "Depósito", 100m), Item(5, fornecedorBB, "Depósito", 50m, idFornecedor: 1, dia: 15), Item(2, Fornecedor("Forn Itaú", Itau), "Depósito", 200m),
                Item(3, Fornecedor("Cedente", BB), "Boleto", 300m, "00190000090"), Item(4, Fornecedor("Cedente", Itau), "Boleto", 400m, "34191000"));

            var remessa = new RemessaDePagamentosFactory().CriaRemessa(conta, autorizacao);

            var c = remessa.Cabecalho;
            Assert.Equal((1234, "5", 98765L, "4"), (c.CodigoDaAgencia, c.DigitoVerificadorDaAgencia, c.NumeroDaContaCorrente, c.DigitoVerificadorDaConta));
            Assert.Equal((1, 84, "123456", 7), (c.CodigoDoBanco, c.VersaoDoLayout, c.CodigoDoConvenio, c.NumeroDoArquivo));
            var segmentoB = remessa.LotesDeDepositos[0].Depositos.Single().SegmentoB;
            Assert.Equal((150m, new DateTime(2026, 2, 15)), (segmentoB.ValorDoDocumento, segmentoB.DataDeVencimento));
            // The same-bank and other-bank deposit batches are expected to differ in payment form
            // and clearing code.
            Assert.Equal(new[] { (1, 1, 0), (2, 41, 18) }, remessa.LotesDeDepositos.Select(l => (l.Cabecalho.CodigoDoLote, l.Cabecalho.FormaDePagamento, l.Depositos.Single().SegmentoA.CodigoDaCamaraCentralizadora)));
            Assert.Equal(new[] { (3, 30), (4, 31) }, remessa.LotesDeTitulos.Select(l => (l.Cabecalho.CodigoDoLote, l.Cabecalho.FormaDePagamento)));
            Assert.All(remessa.LotesDeDepositos, l => Assert.Equal((1, 2), (l.Depositos[0].SegmentoA.NumeroDoRegistro, l.Depositos[0].SegmentoB.NumeroDoRegistro)));
            Assert.All(remessa.LotesDeTitulos, l => Assert.Equal(1, l.TitulosEmCobranca.Single().NumeroDoRegistro));
            // Each deposit batch counts 4 records: header, segment A, segment B and trailer. Each
            // boleto batch counts 3: header, one title and trailer. The file adds its own header
            // and trailer, so 4 + 4 + 3 + 3 + 2 = 16.
            Assert.Equal(new[] { (1, 4, 150m), (2, 4, 200m) }, remessa.LotesDeDepositos.Select(l => (l.Rodape.CodigoDoLote, l.Rodape.QuantidadeDeRegistros, l.Rodape.ValorDosPagamentos)));
            Assert.Equal(new[] { (3, 3, 300m), (4, 3, 400m) }, remessa.LotesDeTitulos.Select(l => (l.Rodape.CodigoDoLote, l.Rodape.QuantidadeDeRegistros, l.Rodape.ValorDosPagamentos)));
            Assert.Equal((4, 16), (remessa.Rodape.QuantidadeDeLotes, remessa.Rodape.QuantidadeDeRegistros));
        }

        [Fact]
        public void RecusaRemessasQueOBancoNaoAceitaria()
        {
            var fabrica = new RemessaDePagamentosFactory();
            var conta = Conta();
            var deposito = Autorizacao(conta, Item(1, Fornecedor("Forn BB", BB), "Depósito", 100m));
            void Recusa(string mensagem, ContaCorrenteBO c, AutorizacaoDePagamentoBO a) =>
                Assert.Equal(mensagem, Assert.Throws<Exception>(() => fabrica.CriaRemessa(c, a)).Message);

            // An unsupported bank is refused even though this account has nothing else set.
            Recusa("Ainda não há suporte a geração de arquivos de pagamentos para o banco Caixa!", new ContaCorrenteBO { Banco = new BancoBO { Codigo = "104", Nome = "Caixa" } }, deposito);
            Recusa("Não há títulos para compor a remessa!", conta, new AutorizacaoDePagamentoBO { ContaCorrente = conta });
            // The expected message contains a "\n" line break between its two sentences.
            Recusa("A autorização possui títulos com forma de cobrança incompatível com remessa bancária!\nOs tipos compatíveis são Boleto e Depósito.", conta, Autorizacao(conta, Item(1, Fornecedor("F", BB), "Cheque", 1m)));
            Recusa("Endereço da sede da empresa pagadora não cadastrado!", Conta(comEndereco: false), deposito);
            Recusa("Código do convênio não informado no cadastro da conta corrente!", Conta(convenio: ""), deposito);
            Recusa("O fornecedor Sem Conta não possui conta corrente cadastrada!", conta, Autorizacao(conta, Item(1, Fornecedor("Sem Conta", null), "Depósito", 1m)));
            // A boleto with an empty barcode is refused, and the message names the title id.
            Recusa("Título 9 sem código de barras!", conta, Autorizacao(conta, Item(9, Fornecedor("F", BB), "Boleto", 1m, "")));
        }
    }
}
