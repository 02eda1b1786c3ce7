/*
 * Uses reflection to check that several BasicBO subclasses raise PropertyChanged with the
 * property's name exactly once per real change. Setting the same value a second time must raise
 * nothing.
 */
using System;
using System.Collections.Generic;
using Domain.Financeiro;
using Domain.Pecuaria;
using Domain.Servicos;
using Xunit;

namespace Domain.Tests
{
    public class NotificacaoTests
    {
        /// <summary>
        /// Each value must match the property's type for PropertyInfo.SetValue to accept it, hence
        /// (int?)8 for a nullable property.
        /// </summary>
        private static void NotificaUmaVezSoQuandoMuda(BasicBO bo, params (string Nome, object Valor)[] edicoes)
        {
            var mudancas = new List<string>();
            bo.PropertyChanged += (s, e) => mudancas.Add(e.PropertyName);
            foreach (var (nome, valor) in edicoes)
            {
                // Clearing per property keeps each assertion limited to that property's own
                // notifications.
                mudancas.Clear();
                var propriedade = bo.GetType().GetProperty(nome);

                propriedade.SetValue(bo, valor);
                // The repeated set with an equal value must not add a second entry to mudancas.
                propriedade.SetValue(bo, valor);

                Assert.Equal(new[] { nome }, mudancas);
            }
        }

        [Fact]
        public void EdicaoNotificaONomeDaPropriedadeUmaVezEMesmoValorNaoNotifica()
        {
            NotificaUmaVezSoQuandoMuda(new UnidadeDaFederacaoBO(), ("Sigla", "PR"), ("Nome", "Paraná"));
            NotificaUmaVezSoQuandoMuda(new ServicoISSBO(), ("Codigo", "7.02"), ("Descricao", "Obras"), ("CodigoCnae", "4120400"));
            NotificaUmaVezSoQuandoMuda(new ControleNotasFiscaisBO(), ("IdEmpresa", 2), ("TipoDeNota", "NFS-e"), ("Serie", "A1"),
                ("NumeroDaUltimaNota", 120), ("NumeroDoUltimoRPS", 45), ("NumeroDoUltimoLoteDeRPS", 6));
            NotificaUmaVezSoQuandoMuda(new CoberturaBO(), ("IdAnimal", 5), ("DataDaCobertura", new DateTime(2026, 4, 10)),
                ("NomeDoTouro", "Bravo"), ("IdPesagemVacinacao", (int?)8));
        }
    }
}
