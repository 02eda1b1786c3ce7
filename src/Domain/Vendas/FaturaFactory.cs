/*
 * Builds a FaturaDTO either from outgoing fiscal notes or from debit notes, both loaded through
 * the shared repository. For fiscal notes it first validates the whole set: note type, NFe status,
 * a single issuer and recipient, a single agricultural year under the "Agrícola" vertical, and
 * prior invoicing. It then resolves an optional grain contract and builds items either from
 * delivery-confirmation values or from the contract price per kg. When the full contract volume is
 * invoiced, totals are aligned to the contract value before installments are created. The local
 * functions capture notas, contrato and fatura, so the installment builders must run after the
 * totals are set.
 */
using DataTransfer.DTO;
using Domain.Estoques;
using Domain.Globais;
using Domain.interfaces;
using Domain.Servicos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Domain.Vendas
{
    public class FaturaFactory
    {
        /// <summary>
        /// Source of notes, contracts and system parameters for both factory methods.
        /// </summary>
        private readonly IRepositorio repositorio;

        public FaturaFactory(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }

        /// <summary>
        /// Returns a sales FaturaDTO for the given notes. When idContrato is null, the contract
        /// comes from the first note's first item and may itself be null. Any failed rule throws a
        /// plain Exception with a Portuguese message.
        /// </summary>
        public FaturaDTO CriaFaturaDeNotasFiscaisDeSaida(IEnumerable<int> idsNotas, int? idContrato)
        {
            var notas = repositorio.NotasFiscaisDeSaida.Lista(idsNotas);

            repositorio.Associa(notas);

            if (notas.Any(n => n.Tipo == Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura))
                throw new Exception("Operação não permitida para notas fiscais-fatura!");
            if (notas.Any(n => n.SituacaoNFe == "Cancelada"))
                throw new Exception("Operação não permitida para notas canceladas!");
            if (notas.Any(n => n.SituacaoNFe == "Rejeitada"))
                throw new Exception("Operação não permitida para notas rejeitadas!");
            // Distinct().Count() > 1 means the notes mix issuers; the same test is used below for
            // recipients and agricultural years.
            if (notas.Select(n => n.IdEmpresa).Distinct().Count() > 1)
                throw new Exception("Operação não permitida para notas de emitentes diferentes!");
            if (notas.Select(n => n.IdCliente).Distinct().Count() > 1)
                throw new Exception("Operação não permitida para notas de destinatários diferentes!");
            if (repositorio.ParametrosDeSistema.ValorDeParametro("VERTICAL") == "Agrícola")
            {
                if (notas.Select(n => n.IdAnoAgricola).Distinct().Count() > 1)
                    throw new Exception("Operação não permitida para notas de anos agrícola diferentes!");
            }
            
            // On an empty note list every Any check above passes, and First() throws
            // InvalidOperationException here.
            var primeiraNota = notas.First();
            var contrato = !idContrato.HasValue ? primeiraNota.Itens.First().ContratoDeVendaDeGraos : repositorio.ContratosDeVendaDeGraos.Consulta(idContrato.Value);

            // With no contract, or when weight and grading happen at origin, a note counts as
            // already invoiced as soon as its IdsFaturas holds any entry.
            if (contrato == null || contrato.IsPesoEClassificacaoNaOrigem)
            {
                if (!notas.All(n => n.IdsFaturas.Count == 0))
                    throw new Exception("Operação não permitida para notas já faturadas!");
            }
            else
            {
                var apropriacoes = new List<ConfirmacaoDeEntregaBO.ApropriacaoPorContrato>();
                foreach (var nota in notas)
                    apropriacoes.AddRange(nota.Apropriacoes);

                // Destination-weighed notes that have no appropriations fall back to the same
                // IdsFaturas rule.
                if (!apropriacoes.Any())
                {
                    if (!notas.All(n => n.IdsFaturas.Count == 0))
                        throw new Exception("Operação não permitida para notas já faturadas!");
                }
                else
                {
                    // A note is rejected only if an existing invoice already has an item for it
                    // whose quantity equals this item's appropriation to the contract. Example: an
                    // appropriation of 30,000 with an existing invoice item of 30,000 throws, but
                    // 20,000 passes, so a partly invoiced note can be invoiced again.
                    foreach (var nota in notas)
                    {
                        foreach (var item in nota.Itens)
                        {
                            var apropriacao = item.ItemDeConfirmacaoDeEntrega?.ApropriacaoDoContrato(contrato.Id);
                            if (apropriacao == null)
                                continue;

                            foreach (var faturaDaNota in nota.Faturas)
                            {
                                var itemFatura = faturaDaNota.Itens.FirstOrDefault(i => i.IdOrigem == nota.Id);
                                if (itemFatura != null && itemFatura.Quantidade == apropriacao.Quantidade)
                                    throw new Exception("Operação não permitida para notas já faturadas!");
                            }
                        }
                    }
                }
            }

            // Every item must point to the contract. An item tied to another contract passes only
            // for destination weighing when its confirmation appropriates something to this
            // contract.
            if (contrato != null)
            {
                foreach (var nota in notas)
                {
                    foreach (var item in nota.Itens)
                    {
                        if (item.IdContratoDeVendaDeGraos != contrato.Id)
                        {
                            if (!item.IdContratoDeVendaDeGraos.HasValue)
                                throw new Exception("Nota não vinculada ao contrato " + contrato.Numero + "!");
                            if (contrato.IsPesoEClassificacaoNoDestino && item.ItemDeConfirmacaoDeEntrega?.ApropriacoesAContratos.Any(a => a.IdContrato == contrato.Id) == true)
                                continue;
                            throw new Exception("Nota não vinculada ao contrato " + contrato.Numero + "!");
                        }
                    }
                }
            }

            // Header fields come from the first note, which the checks above keep consistent
            // across notes. The issue date is the latest note date with its time dropped.
            var fatura = new FaturaDTO
            {
                TipoDeFatura = "Vendas",
                IdEmpresa = primeiraNota.IdEmpresa,
                NomeDaEmpresa = primeiraNota.Empresa.Nome,
                DataDeEmissao = notas.Max(n => n.DataDeEmissao).Date,
                IdAnoAgricola = primeiraNota.IdAnoAgricola,
                IdCliente = primeiraNota.IdCliente,
                NomeDoAnoAgricola = primeiraNota.AnoAgricola.AnoFormatado,
                NomeDoCliente = primeiraNota.Cliente.Nome,
                Itens = contrato == null ? CriaItensDaFatura() : CriaItensDaFaturaDoContrato(),
                Descontos = new BindingList<FaturaDTO.Desconto>(),
            };
            
            // With no discounts yet, gross, net and the discount base all start as the sum of item
            // net values.
            fatura.ValorLiquidoDosItens = fatura.Itens.Sum(i => i.ValorLiquido);
            fatura.ValorTotalBruto = fatura.ValorLiquidoDosItens;
            fatura.ValorTotalLiquido = fatura.ValorLiquidoDosItens;
            fatura.BaseDeCalculoDosDescontos = fatura.ValorLiquidoDosItens;
            fatura.QuantidadeTotal = fatura.Itens.Sum(i => i.Quantidade);

            // When exactly the negotiated volume is invoiced, per-item rounding is absorbed so the
            // totals match the contract. Example: items summing 149,999.98 against a contract
            // total of 150,000.00 add 0.02 to each total and to the last item, whose unit price is
            // then recomputed to 8 places.
            if (contrato != null && fatura.QuantidadeTotal == contrato.VolumeNegociado)
            {
                var diferenca = contrato.ValorTotalBruto - fatura.ValorTotalBruto;

                fatura.ValorLiquidoDosItens += diferenca;
                fatura.ValorTotalBruto += diferenca;
                fatura.ValorTotalLiquido += diferenca;
                fatura.BaseDeCalculoDosDescontos += diferenca;

                var ultimoItem = fatura.Itens.Last();
                ultimoItem.ValorBruto += diferenca;
                ultimoItem.ValorLiquido += diferenca;
                ultimoItem.PrecoUnitario = decimal.Round(ultimoItem.ValorBruto / ultimoItem.Quantidade, 8);
            }

            // Contract installments are used only when the contract has parcels; otherwise a
            // single installment is created. Both paths read fatura.ValorTotalLiquido, so this
            // call must stay after the totals.
            fatura.Duplicatas = contrato == null || contrato.Parcelas == null || !contrato.Parcelas.Any() ? CriaParcelas() : CriaParcelasDoContrato();

            return fatura;

			#region Funcoes
			// One item per note, without contract pricing. Each item's quantity is its confirmed
			// quantity unless the note waives confirmation or the item has no confirmed quantity.
			BindingList<FaturaDTO.Item> CriaItensDaFatura()
            {
				var itens = new BindingList<FaturaDTO.Item>();

				foreach (var nota in notas)
				{
					var descricao = nota.NumeroNotaFiscal;
					var quantidade = nota.Itens.Sum(i => (nota.DispensaConfirmacao || i.ItemDeConfirmacaoDeEntrega?.Quantidade == null) ? i.Quantidade: i.ItemDeConfirmacaoDeEntrega.Quantidade.Value);
					// A note that waives confirmation uses its own net value; otherwise it uses
					// the confirmation total, or 0 when there is no confirmation.
					var valorLiquido = nota.DispensaConfirmacao ? nota.ValorLiquido : nota.ConfirmacaoDeEntrega?.ValorTotal ?? 0;
					// A zero quantity makes the price equal to the value instead of dividing by
					// zero. Example: 2,500.00 over 1,000 gives 2.5.
					var precoUnitario = quantidade == 0 ? valorLiquido : decimal.Round(valorLiquido / quantidade, 8);
					
					itens.Add(new FaturaDTO.Item
					{
						Especificacao = "NOTA FISCAL " + descricao,
						IdOrigem = nota.Id,
						TipoDeOrigem = "NF DE SAÍDA",
						PrecoUnitario = precoUnitario,
						Quantidade = quantidade,
						UnidadeDeMedida = nota.Itens.First().UnidadeDeMedida.Abreviatura,
						ValorBruto = valorLiquido,
						ValorLiquido = nota.DispensaConfirmacao ? nota.ValorLiquido : nota.ConfirmacaoDeEntrega?.ValorTotal ?? 0,
						ValorDaBaseDeCalculoDasRetencoes = nota.DispensaConfirmacao ? nota.Itens.Where(i => !i.IsIsentoDeRetencoes).Sum(i => i.ValorLiquido) : nota.Itens.Where(i => !i.IsIsentoDeRetencoes).Sum(i => i.ItemDeConfirmacaoDeEntrega?.ValorTotal ?? 0),
						IdContrato = nota.Itens.Where(i => i.IdContratoDeVendaDeGraos.HasValue).Select(i => i.IdContratoDeVendaDeGraos).FirstOrDefault(),
					});
                }

				return itens;

			}
			// Prices every note at the contract's per-kg price and refuses contracts whose price
			// is still to be fixed.
			BindingList<FaturaDTO.Item> CriaItensDaFaturaDoContrato()
            {
				if (contrato.IsPrecoAFixar)
				    throw new Exception("O preço do contrato não foi fixado!");

				var itens = new BindingList<FaturaDTO.Item>();

				foreach (var nota in notas)
				{
					var numeroNotaFiscal = nota.NumeroNotaFiscal;
					var quantidade = QuantidadeNaNota(nota);

					var unidadeDeMedida = nota.Itens.First().UnidadeDeMedida;
					// A missing or zero kg factor would make the unit price meaningless, so it is
					// rejected.
					if (!unidadeDeMedida.FatorDeConversaoParaKg.HasValue || unidadeDeMedida.FatorDeConversaoParaKg == 0)
						throw new Exception("A unidade de medida " + unidadeDeMedida.Abreviatura + " não contém o fator de conversão para Kg!");

					// Example: 0.5 per kg with a factor of 60 gives 30 per unit, and 100 units
					// give a gross value of 3,000.00 (rounded to 2 places).
					var precoUnitario = decimal.Round(contrato.PrecoPorKg * unidadeDeMedida.FatorDeConversaoParaKg.Value, 8);
					var valorBruto = decimal.Round(quantidade * precoUnitario, 2);
					
					var item = new FaturaDTO.Item
					{
						Especificacao = "NOTA FISCAL " + numeroNotaFiscal,
						IdOrigem = nota.Id,
						TipoDeOrigem = "NF DE SAÍDA",
						PrecoUnitario = precoUnitario,
						Quantidade = quantidade,
						UnidadeDeMedida = unidadeDeMedida.Abreviatura,
						ValorBruto = valorBruto,
						ValorLiquido = valorBruto,
						ValorDaBaseDeCalculoDasRetencoes = nota.Itens.First().IsIsentoDeRetencoes ? 0 : valorBruto,
						IdContrato = contrato.Id
					};

					itens.Add(item);
				}

				return itens;
			}

			// Origin weighing, or a note that waives confirmation, uses the raw note quantities.
			// Otherwise each item contributes its appropriation to this contract, else its
			// confirmed quantity, else its note quantity.
			decimal QuantidadeNaNota(NotaFiscalDeSaidaBO nota)
            {
				if (contrato.IsPesoEClassificacaoNaOrigem || nota.DispensaConfirmacao)
				    return nota.Itens.Sum(i => i.Quantidade);

				var quantidade = 0m;

				foreach (var item in nota.Itens)
				{
					var itemConfirmacao = item.ItemDeConfirmacaoDeEntrega;
					if (itemConfirmacao == null)
					{
						quantidade += item.Quantidade;
						continue;
					}

					var apropriacao = itemConfirmacao.ApropriacaoDoContrato(contrato.Id);
					if (apropriacao == null)
						quantidade += itemConfirmacao.Quantidade ?? item.Quantidade;
					else
						quantidade += apropriacao.Quantidade;
				}

				return quantidade;
			}

			// Single installment "1/1" for the full net value, due on the latest note date with
			// its time kept.
			BindingList<FaturaDTO.Duplicata> CriaParcelas()
            {
				var duplicatas = new BindingList<FaturaDTO.Duplicata>();

				var duplicata = new FaturaDTO.Duplicata
				{
					DataVencimento = notas.Max(n => n.DataDeEmissao),
					DataVencimentoFormatada = notas.Max(n => n.DataDeEmissao).ToString("dd/MM/yy"),
					NumeroParcela = "1/1",
					Valor = fatura.ValorTotalLiquido
				};

				duplicatas.Add(duplicata);

				return duplicatas;
			}

			// Each parcel's share is its quantity divided by the negotiated volume, applied to the
			// net total and numbered "k/n".
			BindingList<FaturaDTO.Duplicata> CriaParcelasDoContrato()
            {
				var duplicatas = new BindingList<FaturaDTO.Duplicata>();

				var parcela = 1;

				foreach (var p in contrato.Parcelas)
				{
					var percentualDaParcela = p.Quantidade / contrato.VolumeNegociado;
					var duplicata = new FaturaDTO.Duplicata
					{
						DataVencimento = p.Data,
						DataVencimentoFormatada = p.Data.ToString("dd/MM/yy"),
						NumeroParcela = $"{parcela++}/{contrato.Parcelas.Count}",
						Valor = fatura.ValorTotalLiquido * percentualDaParcela
					};
					duplicatas.Add(duplicata);
				}

				// Whatever the shares leave over goes to the last installment. Example: a net
				// total of 10,000 with three parcels of 300 out of 1,000 gives 3,000 each, and the
				// last becomes 4,000.
				var diferenca = fatura.ValorTotalLiquido - duplicatas.Sum(d => d.Valor);

				duplicatas.Last().Valor += diferenca;

				return duplicatas;
			}
			#endregion
		}

		/// <summary>
		/// Builds a services invoice with one item per debit note and throws if fewer notes come
		/// back than ids were requested.
		/// </summary>
		public FaturaDTO CriaFaturaDeNotasDeDebito(IEnumerable<int> idsNotas)
        {
			var notas = repositorio.NotasDeDebito.ListaNotas(idsNotas);
			if (notas.Count != idsNotas.Count())
				throw new Exception("Uma ou mais notas de débito não foram encontradas!");

			repositorio.Associa(notas);

			// Header taken from the first note, with the company's RazaoSocial as its name and
			// today as the issue date.
			var fatura = new FaturaDTO
			{
				TipoDeFatura = "Servicos",
				DataDeEmissao = DateTime.Today,
				IdEmpresa = notas.First().IdEmpresa,
				IdCliente = notas.First().IdCliente,
				NomeDaEmpresa = notas.First().Empresa.RazaoSocial,
				NomeDoCliente = notas.First().Cliente.Nome,
				Itens = new BindingList<FaturaDTO.Item>(),
				Descontos = new BindingList<FaturaDTO.Desconto>(),
				Duplicatas = new BindingList<FaturaDTO.Duplicata>(),
			};

			var itens = new List<FaturaDTO.Item>();
			foreach (var nota in notas)
			{
				var especificacao = string.Format("Nota de Débito {0}", nota.Id);
				// Each item has quantity 1 and unit price equal to the note total, so gross, net
				// and retention base all equal that total.
				var item = new FaturaDTO.Item
				{
					Especificacao = "NOTA DE DÉBITO " + especificacao + " - " + notas.First().Cliente.Nome,
					IdOrigem = nota.Id,
					PrecoUnitario = nota.ValorTotal,
					Quantidade = 1,
					TipoDeOrigem = "NOTA DE DÉBITO",
					ValorBruto = nota.ValorTotal,
					ValorLiquido = nota.ValorTotal,
					ValorDaBaseDeCalculoDasRetencoes = nota.ValorTotal
				};

				itens.Add(item);
			}

			fatura.AdicionaItens(itens);
			// Totals are read back from fatura.Itens after AdicionaItens, not from the local list.
			fatura.ValorTotalBruto = fatura.Itens.Sum(i => i.ValorBruto);
			fatura.ValorTotalLiquido = fatura.Itens.Sum(i => i.ValorLiquido);

			// Single installment due today; DataVencimentoFormatada is not filled on this path.
			var duplicata = new FaturaDTO.Duplicata
			{
				DataVencimento = DateTime.Today,
				NumeroParcela = "1/1",
				Valor = fatura.ValorTotalLiquido
			};

			fatura.Duplicatas.Add(duplicata);

			return fatura;
		}
	}
}
