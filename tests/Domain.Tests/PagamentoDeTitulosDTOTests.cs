/*
 * Tests PagamentoDeTitulosDTO across several behaviours. It covers applying payments to the
 * titles, splitting payments into installments, linking supplier notifications, and validating
 * accounting classifications and payee emails. It also checks the derived flags and lists raised
 * through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO;
using Domain.dto;
using Domain.entity;
using Xunit;

namespace Domain.Tests
{
    public class PagamentoDeTitulosDTOTests
    {
        /// <summary>
        /// Every payment carries the same amounts. The expected amount to pay, 111, is 100 + 10 + 2
        /// + 1 + 3 - 5, and the 4 of provisioned interest written off is not part of it.
        /// </summary>
        private static PagamentoDeTitulosDTO.Pagamento Pagamento(int idContaAPagar, int idFornecedor) => new PagamentoDeTitulosDTO.Pagamento
        {
            IdContaAPagar = idContaAPagar, IdFornecedor = idFornecedor, ValorPrincipal = 100m, ValorDosJuros = 10m, ValorDaMulta = 2m,
            ValorDeOutrosAcrescimos = 1m, ValorDaVariacaoCambial = 3m, ValorDosDescontos = 5m, ValorBaixaProvisaoJuros = 4m
        };

        private static PagamentoDeTitulosDTO Dto() => new PagamentoDeTitulosDTO
        {
            DataDePagamento = new DateTime(2026, 4, 1),
            Pagamentos = new BindingList<PagamentoDeTitulosDTO.Pagamento> { Pagamento(1, 10), Pagamento(2, 20) }
        };

        [Fact]
        public void AtualizaTitulosSomaOsValoresPagosOuRecusaTituloAusente()
        {
            var dto = Dto();
            // Title 2 starts with 50 already paid. Afterwards ValorPago is 50 + 111 = 161 and
            // ValorPrincipalPago is 50 + 100 = 150. Its provisioned interest goes from nothing to
            // -4 after the 4 write-off.
            dto.TitulosPagos = new List<ContaAPagar> { new ContaAPagar { Id = 1, ValorPrincipal = 100m, ValorDosJurosProvisionados = 4m }, new ContaAPagar { Id = 2, ValorPrincipal = 200m, ValorPago = 50m, ValorPrincipalPago = 50m } };

            dto.AtualizaTitulos();

            var t = dto.TitulosPagos[1];
            Assert.Equal((207m, 161m, 150m, -4m, 10m), (t.Valor, t.ValorPago, t.ValorPrincipalPago, t.ValorDosJurosProvisionados, t.ValorDosJurosPagos));
            Assert.Equal((2m, 2m, 1m, 1m, 5m, 5m, 3m, 3m), (t.ValorDaMulta, t.ValorDaMultaPaga, t.ValorDeOutrosAcrescimos, t.ValorDeOutrosAcrescimosPagos, t.ValorDosDescontos, t.ValorDosDescontosAplicados, t.ValorDaVariacaoCambial, t.ValorDaVariacaoCambialPaga));
            Assert.Equal((111m, 111m, dto.DataDePagamento), (dto.TitulosPagos[0].Valor, dto.TitulosPagos[0].ValorPago, dto.TitulosPagos[0].DataDoUltimoPagamento));

            // Without title 2 in TitulosPagos, the second payment has no title to update, so
            // AtualizaTitulos throws.
            dto.TitulosPagos.RemoveAt(1);
            Assert.Equal("Título 2 não encontrado!", Assert.Throws<Exception>(() => dto.AtualizaTitulos()).Message);
        }

        [Fact]
        public void DivideEmParcelasQueSomamOsValoresDeCadaPagamentoEVinculaNotificacoes()
        {
            var dto = Dto();
            // The notification matches by supplier, so only the payment to supplier 20 gets
            // IdNotificacao 900.
            dto.VinculaNotificacoes(new[] { new NotificacaoDePagamentoDTO { Id = 900, IdFornecedor = 20 } });
            Assert.Equal(new int?[] { null, 900 }, dto.Pagamentos.Select(p => p.IdNotificacao));

            // The three installments of 1 out of 3 give equal shares. The principal of 100 splits
            // into 33.33, 33.33 and 33.34, with the last installment taking the rounding
            // remainder.
            dto.Parcelamento = new ParcelamentoDTO { ValorTotal = 3m, NumeroDeParcelas = 3, Parcelas = Enumerable.Range(1, 3).Select(n => new ParcelamentoDTO.Parcela { Numero = n, Valor = 1m }).ToList() };
            dto.DivideEmParcelas();

            // PagamentosDaParcela(n) returns payments in the same order as Pagamentos, so p[1] is
            // the second payment in every installment.
            var parcelas = Enumerable.Range(1, 3).Select(dto.PagamentosDaParcela).ToList();
            Assert.Equal(new[] { "1/3", "2/3", "3/3" }, parcelas.Select(p => p[1].NumeroParcela));
            Assert.Equal(new[] { 33.33m, 33.33m, 33.34m }, parcelas.Select(p => p[1].ValorPrincipal));
            foreach (var (pagamento, i) in dto.Pagamentos.Select((p, i) => (p, i)))
            {
                // soma adds one field of payment i across all three installments. Each field must
                // add back to its original amount.
                Func<Func<PagamentoDeTitulosDTO.Pagamento, decimal>, decimal> soma = v => parcelas.Sum(p => v(p[i]));
                Assert.Equal(new[] { 100m, 10m, 2m, 1m, 3m, 5m, 4m, 111m }, new[] { soma(p => p.ValorPrincipal), soma(p => p.ValorDosJuros), soma(p => p.ValorDaMulta),
                    soma(p => p.ValorDeOutrosAcrescimos), soma(p => p.ValorDaVariacaoCambial), soma(p => p.ValorDosDescontos), soma(p => p.ValorBaixaProvisaoJuros), soma(p => p.ValorParaPagamento) });
            }
        }

        [Fact]
        public void ClassificacaoContabilRecusaContaInadequada()
        {
            // Accounts 1, 3 and 4 have grau 5 and account 2 has grau 4; the test expects account 2
            // to be refused as not analytic. Accounts 3 and 4 demand a business unit, and account
            // 4 also demands a cost centre.
            var contas = new[]
            {
                new ContaContabilDTO { Id = 1, Grau = 5 }, new ContaContabilDTO { Id = 2, Grau = 4 },
                new ContaContabilDTO { Id = 3, Grau = 5, ExigeUnidadeDeNegocios = true }, new ContaContabilDTO { Id = 4, Grau = 5, ExigeUnidadeDeNegocios = true, ExigeCentroDeCustos = true }
            };
            string Erro(int conta, int? unidade = null, int? centro = null) => Assert.Throws<Exception>(() => new PagamentoDeTitulosDTO.ClassificacaoContabil
            { Referencia = "juros", IdConta = conta, IdUnidadeDeNegocio = unidade, IdCentroDeCusto = centro }.Valida(contas)).Message;

            Assert.Equal("Conta para juros não informada!", Erro(0));
            Assert.Equal("A conta informada para juros não consta no cadastro!", Erro(9));
            Assert.Equal("A conta informada para juros não é analítica!", Erro(2));
            Assert.Equal("Unidade de negócio para juros não informada!" + Environment.NewLine, Erro(3));
            Assert.Equal("Centro de custos para juros não informado!" + Environment.NewLine, Erro(4));
            Assert.Equal("Unidade de negócio desnecessária para juros!" + Environment.NewLine + "Centro de custos desnecessário para juros!" + Environment.NewLine, Erro(1, 5, 6));
            // A valid classification returns without throwing, even with no Referencia set.
            new PagamentoDeTitulosDTO.ClassificacaoContabil { IdConta = 4, IdCentroDeCusto = 6 }.Valida(contas);
        }

        [Fact]
        public void FavorecidoValidaEmail()
        {
            // TrimEnd drops the trailing line break the validation messages may carry.
            string Erro(string email) => Assert.Throws<Exception>(() => new PagamentoDeTitulosDTO.Favorecido { Nome = "Zé", Email = email }.Valida()).Message.TrimEnd();

            Assert.Equal("Email do favorecido Zé não informado!", Erro(""));
            // 250 characters plus "@b.com" make 256, one more than the 255 allowed.
            Assert.Equal("Email do favorecido Zé maior que 255 caracteres!", Erro(new string('a', 250) + "@b.com"));
            Assert.Equal("Email do favorecido Zé inválido!", Erro("ze@"));
            Assert.False(Infra.Service.ValidadorDeEmail.Valida(""));
            new PagamentoDeTitulosDTO.Favorecido { Email = "ze@agro.com.br" }.Valida();
        }

        [Fact]
        public void ColigadaFavorecidosAlteradosECentrosDeCustos()
        {
            // Paying and owning companies are equal here, so the titles are not a related
            // company's.
            var dto = new PagamentoDeTitulosDTO { IdEmpresa = 1, IdEmpresaPagadora = 1 };
            Assert.False(dto.IsTitulosDeColigada);
            var alteradas = new List<string>();
            dto.PropertyChanged += (s, e) => alteradas.Add(e.PropertyName);
            dto.IdEmpresaPagadora = 2;
            Assert.True(dto.IsTitulosDeColigada);
            // One assignment raises two notifications, with IsTitulosDeColigada ahead of
            // IdEmpresaPagadora.
            Assert.Equal(new[] { "IsTitulosDeColigada", "IdEmpresaPagadora" }, alteradas);

            // The list stays null until Favorecidos is set. It then holds only payees whose Email
            // differs from EmailOriginal.
            Assert.Null(dto.FavorecidosComEmailAlterado);
            dto.Favorecidos = new List<PagamentoDeTitulosDTO.Favorecido>
            {
                new PagamentoDeTitulosDTO.Favorecido { IdFornecedor = 1, Email = "a@b.com", EmailOriginal = "a@b.com" },
                new PagamentoDeTitulosDTO.Favorecido { IdFornecedor = 2, Email = "c@b.com", EmailOriginal = "x@b.com" }
            };
            Assert.Equal(new[] { 2 }, dto.FavorecidosComEmailAlterado.Select(f => f.IdFornecedor));

            PagamentoDeTitulosDTO.ClassificacaoContabil Centro(int? id) => new PagamentoDeTitulosDTO.ClassificacaoContabil { IdCentroDeCusto = id };
            // The expected ids are the distinct, non-null cost centres of the five
            // classifications. The duplicate 3 appears once and the null of multa is left out.
            Assert.Empty(dto.IdsCentrosDeCustos);
            dto.ClassificacaoDesconto = Centro(3);
            dto.ClassificacaoMulta = Centro(null);
            dto.ClassificacaoJuros = Centro(3);
            dto.ClassificacaoOutrosAcrescimos = Centro(4);
            dto.ClassificacaoVariacaoCambial = Centro(5);
            Assert.Equal(new[] { 3, 4, 5 }, dto.IdsCentrosDeCustos);
        }
    }
}
