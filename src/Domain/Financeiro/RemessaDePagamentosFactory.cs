/*
 * Builds an in-memory bank payment remittance (a RemessaDePagamentosDTO) from a company's current
 * account and a payment authorization. CriaRemessa first checks the account and the authorization
 * and throws on the first problem it finds. It then fills the file header and adds deposit lots
 * and bar-code title lots through the two private builders. All lots draw their numbers from one
 * shared counter. Each lot's trailer totals are summed into the file trailer. A final check
 * rejects the remittance if its total differs from the authorized amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Domain.Financeiro;

using DataTransfer.DTO;
using Constants;
using Constants.VO;
using Infra.TypeExtension;
using System.Collections;

namespace Domain.Financeiro
{
    public class RemessaDePagamentosFactory
    {
        /// <summary>
        /// The checks run in a fixed order: bank support, non-empty items, payment forms,
        /// head-office address, then agreement code. Each check throws a plain Exception with a
        /// user-facing message, so only the first failure is reported. The file number written to
        /// the header is the account's NumeroDoArquivoDePagamentos plus one. This method does not
        /// write that number back to contaCorrente.
        /// </summary>
        public RemessaDePagamentosDTO CriaRemessa(ContaCorrenteBO contaCorrente, AutorizacaoDePagamentoBO autorizacao)
        {
            // The lookup by bank code yields null for banks without remittance support. The
            // returned BancoVO also supplies the layout versions used in the file and lot headers.
            var banco = Constants.Constants.Bancos.Banco(contaCorrente.Banco.Codigo);
            if (banco == null)
            {
                throw new Exception("Ainda não há suporte a geração de arquivos de pagamentos para o banco " + contaCorrente.Banco.Nome + "!");
            }
            if (!autorizacao.Itens.Any())
            {
                throw new Exception("Não há títulos para compor a remessa!");
            }
            // Counts items that fall into neither the deposit list nor the bar-code title list.
            // For example, 5 items with 3 deposits and 1 title gives 1, so the method throws. Only
            // a positive result is rejected.
            var itensComFormasDePagamentoIncompativeis = autorizacao.Itens.Count - (autorizacao.DepositosEmContaCorrente.Count + autorizacao.TitulosEmCobranca.Count);
            if (itensComFormasDePagamentoIncompativeis > 0)
            {
                throw new Exception("A autorização possui títulos com forma de cobrança incompatível com remessa bancária!\nOs tipos compatíveis são Boleto e Depósito.");
            }
            // The address is needed because both lot builders read every lot header's address
            // fields from EnderecoDaSede.
            if (contaCorrente.Empresa.EnderecoDaSede == null)
            {
                throw new Exception("Endereço da sede da empresa pagadora não cadastrado!");
            }
            // The agreement code is required only for Banco do Brasil. For other banks it is
            // copied into the headers as it stands, even when empty.
            if (banco == Constants.Constants.Bancos.BancoDoBrasil && string.IsNullOrEmpty(contaCorrente.CodigoDoConvenioDePagamentos))
            {
                throw new Exception("Código do convênio não informado no cadastro da conta corrente!");
            }
            // The agency and account strings are split so that the last character is the check
            // digit. For example, agency "12345" gives code 1234 and digit "5". The lot headers
            // instead read the account's ready-split properties. Names are cut to 30 characters.
            var remessa = new RemessaDePagamentosDTO()
            {
                Cabecalho = new RemessaDePagamentosDTO.CabecalhoDeArquivo()
                {
                    CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                    VersaoDoLayout = banco.VersaoDoLayoutDoArquivoDePagamentos,
                    TipoDeInscricaoDaEmpresa = contaCorrente.Empresa.IsJuridica ? (int)TiposDeInscricao.CNPJ : (int)TiposDeInscricao.CPF,
                    InscricaoDaEmpresa = contaCorrente.Empresa.CnpjCpf.RemoveNonNumericChars(),
                    CodigoDoConvenio = contaCorrente.CodigoDoConvenioDePagamentos,
                    CodigoDaAgencia = contaCorrente.CodigoAgencia.RemoveRight(1).ToInt(),
                    DigitoVerificadorDaAgencia = contaCorrente.CodigoAgencia.Right(1),
                    NumeroDaContaCorrente = contaCorrente.Numero.RemoveRight(1).ToLong(),
                    DigitoVerificadorDaConta = contaCorrente.Numero.Right(1),
                    NomeDaEmpresa = contaCorrente.Empresa.RazaoSocial.Truncate(30),
                    NomeDoBanco = contaCorrente.Banco.Nome.Truncate(30),
                    CodigoRemessaRetorno = (int)TiposDeArquivoRemessaRetorno.Remessa,
                    DataEHoraDaGeracao = DateTime.Now,
                    NumeroDoArquivo = contaCorrente.NumeroDoArquivoDePagamentos + 1,
                    DensidadeDeGravacao = 0,
                },
                LotesDeDepositos = new List<RemessaDePagamentosDTO.LoteDeDepositos>(),
                LotesDeTitulos = new List<RemessaDePagamentosDTO.LoteDeTitulos>(),
            };

            // One counter numbers every lot in the file, so the numbers run 1, 2, 3… with no gaps.
            // Deposit lots always come before title lots. For example, own-bank deposits plus
            // other-bank titles become lots 1 and 2. The pre-increment makes the first lot number
            // 1.
            var numeroDoLoteAtual = 0;
            if (autorizacao.DepositosEmContaCorrente.Any())
            {
                if (autorizacao.DepositosEmContaCorrenteDoProprioBanco.Any())
                {
                    // Deposits to accounts at the paying bank use the same-ownership payment form.
                    // The lot builder also tests this form to choose the clearing code.
                    remessa.LotesDeDepositos.Add(criaLoteDeDepositosEmContaCorrente(++numeroDoLoteAtual, (int)TiposDeFormaDePagamento.SalariosMesmaTitularidade, autorizacao.DataDeReferencia, contaCorrente, banco, autorizacao.DepositosEmContaCorrenteDoProprioBanco));
                }
                if (autorizacao.DepositosEmContaCorrenteDeOutrosBancos.Any())
                {
                    remessa.LotesDeDepositos.Add(criaLoteDeDepositosEmContaCorrente(++numeroDoLoteAtual, (int)TiposDeFormaDePagamento.SalariosOutraTitularidade, autorizacao.DataDeReferencia, contaCorrente, banco, autorizacao.DepositosEmContaCorrenteDeOutrosBancos));
                }
            }
            if (autorizacao.TitulosEmCobranca.Any())
            {
                if (autorizacao.TitulosEmCobrancaNoProprioBanco.Any())
                {
                    // Titles payable at the paying bank and at other banks go into separate lots
                    // with different payment forms.
                    remessa.LotesDeTitulos.Add(criaLoteDeTitulosEmCobranca(++numeroDoLoteAtual, (int)TiposDeFormaDePagamento.TitulosBradescoItau, autorizacao.DataDeReferencia, contaCorrente, banco, autorizacao.TitulosEmCobrancaNoProprioBanco));
                }
                if (autorizacao.TitulosEmCobrancaEmOutrosBancos.Any())
                {
                    remessa.LotesDeTitulos.Add(criaLoteDeTitulosEmCobranca(++numeroDoLoteAtual, (int)TiposDeFormaDePagamento.TitulosOutrosBancos, autorizacao.DataDeReferencia, contaCorrente, banco, autorizacao.TitulosEmCobrancaEmOutrosBancos));
                }
            }

            // The file's record count adds every lot's own record count plus 2 for the file header
            // and this trailer. For example, a deposit lot with 3 deposits (8 records) and a title
            // lot with 2 titles (4 records) gives 14.
            remessa.Rodape = new RemessaDePagamentosDTO.RodapeDeArquivo()
            {
                CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                CodigoDoLote = (int)TiposDeLote.RodapeDeArquivo,
                TipoDeRegistro = (int)TiposDeRegistro.RegistroTrailler,
                QuantidadeDeLotes = remessa.LotesDeDepositos.Count + remessa.LotesDeTitulos.Count,
                QuantidadeDeRegistros = remessa.LotesDeDepositos.Sum(l => l.Rodape.QuantidadeDeRegistros) + remessa.LotesDeTitulos.Sum(l => l.Rodape.QuantidadeDeRegistros) + 2,
                QuantidadeDeContasParaConciliacao = 0
            };

            // The compared values are decimals and must match exactly. Deposit lots add up
            // ValorAutorizado per supplier, and title lots add it per item. So the total is the
            // sum of the deposit and title items' authorized values, and a mismatch means that sum
            // differs from the authorization's ValorAutorizado.
            var totalDaRemessa = remessa.LotesDeTitulos.Sum(l => l.Rodape.ValorDosPagamentos) + remessa.LotesDeDepositos.Sum(l => l.Rodape.ValorDosPagamentos);
            if (totalDaRemessa != autorizacao.ValorAutorizado)
            {
                var msg = new System.Text.StringBuilder();
                msg.AppendLine("O valor da remessa não confere com o valor autorizado!");
                msg.AppendLine();
                msg.AppendLine(String.Format("Valor da remessa: R$ {0:#,##0.00}", totalDaRemessa));
                msg.AppendLine(String.Format("Valor autorizado: R$ {0:#,##0.00}", autorizacao.ValorAutorizado));
                throw new Exception(msg.ToString());
            }
            return remessa;
        }

        /// <summary>
        /// Groups the items by supplier and emits one deposit per supplier. Each deposit is a pair
        /// of records: segment A with the transfer and segment B with the supplier's details. The
        /// money always goes to the supplier's first registered current account. The lot header
        /// repeats the company data from the file header, plus the head-office address.
        /// </summary>
        private RemessaDePagamentosDTO.LoteDeDepositos criaLoteDeDepositosEmContaCorrente(int codigoDoLote, int formaDePagamento, DateTime dataDePagamento, ContaCorrenteBO contaCorrente, BancoVO banco, IEnumerable<AutorizacaoDePagamentoBO.Item> itens)
        {
            var lote = new RemessaDePagamentosDTO.LoteDeDepositos()
            {
                Cabecalho = new RemessaDePagamentosDTO.LoteDeDepositos.CabecalhoDeLote()
                {
                    CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                    CodigoDoLote = codigoDoLote,
                    TipoDeRegistro = (int)TiposDeRegistro.RegistroHeader,
                    TipoDeOperacao = TiposDeOperacao.Credito,
                    TipoDePagamento = (int)TiposDePagamento.Pagamento,
                    FormaDePagamento = formaDePagamento,
                    VersaoDoLayout = banco.VersaoDoLayoutDoLoteDePagamentos,
                    TipoDeInscricaoDaEmpresa = contaCorrente.Empresa.IsJuridica ? (int)TiposDeInscricao.CNPJ : (int)TiposDeInscricao.CPF,
                    InscricaoDaEmpresa = contaCorrente.Empresa.CnpjCpf.RemoveNonNumericChars(),
                    CodigoDoConvenio = contaCorrente.CodigoDoConvenioDePagamentos,
                    CodigoDaAgencia = contaCorrente.CodigoAgenciaSemDigitoVerificador,
                    DigitoVerificadorDaAgencia = contaCorrente.DigitoVerificadorDaAgencia,
                    NumeroDaContaCorrente = contaCorrente.NumeroContaSemDigitoVerificador,
                    DigitoVerificadorDaConta = contaCorrente.DigitoVerificadorDaConta,
                    DigitoVerificadorDaAgenciaConta = contaCorrente.DigitoVerificadorDaAgenciaConta,
                    NomeDaEmpresa = contaCorrente.Empresa.RazaoSocial.Truncate(30),
                    FinalidadeDoLote = string.Empty,
                    Historico = string.Empty,
                    EnderecoDaEmpresa = contaCorrente.Empresa.EnderecoDaSede.Logradouro.Truncate(30),
                    NumeroDoLocal = contaCorrente.Empresa.EnderecoDaSede.Numero.ToInt(),
                    ComplementoDoEndereco = contaCorrente.Empresa.EnderecoDaSede.Complemento.Truncate(15),
                    NomeDaCidade = contaCorrente.Empresa.EnderecoDaSede.Municipio.Nome.Truncate(20),
                    Cep = contaCorrente.Empresa.EnderecoDaSede.Cep.ToInt(),
                    SiglaDoEstado = contaCorrente.Empresa.EnderecoDaSede.Municipio.Estado.Sigla,
                }
            };

            // ToLookup groups the items by IdFornecedor. Several payables of the same supplier
            // become a single transfer.
            var depositosPorFornecedor = itens.ToLookup(i => i.ContaAPagar.IdFornecedor);
            lote.Depositos = new List<RemessaDePagamentosDTO.LoteDeDepositos.Deposito>();
            // The record number runs across the whole lot and advances twice per deposit. The
            // first supplier's A and B records get 1 and 2, and the next supplier's get 3 and 4.
            var numeroDoRegistroNoDeposito = 0;
            foreach (var depositosDoMesmoFornecedor in depositosPorFornecedor)
            {
                // Supplier data is taken from the group's first item. Every item in the group
                // shares the same IdFornecedor.
                var fornecedor = depositosDoMesmoFornecedor.First().ContaAPagar.Fornecedor;

                if (fornecedor.ContasCorrentes == null || !fornecedor.ContasCorrentes.Any())
                {
                    throw new Exception("O fornecedor " + fornecedor.Nome + " não possui conta corrente cadastrada!");
                }

                // If a supplier has several accounts, only the first one in the collection is
                // used.
                var contaCorrenteDoFornecedor = fornecedor.ContasCorrentes.First();
                // Segment A pays the sum of the group's authorized values. Its clearing code is 0
                // for the same-ownership form and 18 otherwise. The payer document number is the
                // first item's IdAutorizacao padded to five digits, so 42 becomes "00042". Segment
                // B reports the summed principal, discounts, interest and fines, and the earliest
                // due date in the group.
                var deposito = new RemessaDePagamentosDTO.LoteDeDepositos.Deposito()
                {
                    SegmentoA = new RemessaDePagamentosDTO.LoteDeDepositos.DepositoSegmentoA()
                    {
                        CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                        CodigoDoLote = codigoDoLote,
                        TipoDeRegistro = (int)TiposDeRegistro.RegistroDetalhe,
                        NumeroDoRegistro = ++numeroDoRegistroNoDeposito,
                        Segmento = TiposDeSegmento.A,
                        TipoDeMovimento = (int)TiposDeMovimento.INCLUSAO,
                        CodigoDaInstrucao = (int)TiposDeInstrucao.INCLUSAO,
                        CodigoDaCamaraCentralizadora = formaDePagamento == (int)TiposDeFormaDePagamento.SalariosMesmaTitularidade ? 0 : 18,
                        CodigoDoBancoFavorecido = contaCorrenteDoFornecedor.Banco.Codigo.ToInt(),
                        CodigoDaAgenciaFavorecida = contaCorrenteDoFornecedor.CodigoAgenciaSemDigitoVerificador,
                        DigitoVerificadorDaAgenciaFavorecida = contaCorrenteDoFornecedor.DigitoVerificadorDaAgencia,
                        NumeroDaContaFavorecida = contaCorrenteDoFornecedor.NumeroContaSemDigitoVerificador,
                        DigitoVerificadorDaContaFavorecida = contaCorrenteDoFornecedor.DigitoVerificadorDaConta,
                        DigitoVerificadorDaAgenciaContaFavorecida = contaCorrenteDoFornecedor.DigitoVerificadorDaAgenciaConta,
                        NomeDoFavorecido = fornecedor.Nome,
                        NumeroDoDocumentoDoPagador = depositosDoMesmoFornecedor.First().IdAutorizacao.ToString("00000"),
                        DataDePagamento = dataDePagamento,
                        TipoDeMoeda = BancoVO.TipoDeMoeda.BRL,
                        QuantidadeDeMoeda = 0M,
                        ValorDoPagamento = depositosDoMesmoFornecedor.Sum(i => i.ValorAutorizado),
                        CodigoDaFinalidade = (int)TiposDeFinalidadeDoPagamento.CreditoConta,
                        AvisoAoFavorecido = (int)TiposDeAvisoAoFavorecido.SemAviso,
                    },
                    SegmentoB = new RemessaDePagamentosDTO.LoteDeDepositos.DepositoSegmentoB()
                    {
                        CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                        CodigoDoLote = codigoDoLote,
                        TipoDeRegistro = (int)TiposDeRegistro.RegistroDetalhe,
                        NumeroDoRegistro = ++numeroDoRegistroNoDeposito,
                        Segmento = TiposDeSegmento.B,
                        TipoDeInscricaoDoFavorecido = fornecedor.Juridica ? (int)TiposDeInscricao.CNPJ : (int)TiposDeInscricao.CPF,
                        InscricaoDoFavorecido = fornecedor.CnpjCpf.RemoveNonNumericChars(),
                        EnderecoDoFavorecido = fornecedor.Logradouro.Truncate(30),
                        NumeroDoLocal = fornecedor.Numero.ToInt(),
                        ComplementoDoEndereco = fornecedor.Complemento.Truncate(15),
                        Bairro = fornecedor.Bairro.Truncate(15),
                        NomeDaCidade = fornecedor.Municipio.Nome.Truncate(20),
                        Cep = fornecedor.Cep.ToInt(),
                        SiglaDoEstado = fornecedor.Municipio.Estado.Sigla,
                        DataDeVencimento = depositosDoMesmoFornecedor.Min(i => i.ContaAPagar.DataVencimento),
                        ValorDoDocumento = depositosDoMesmoFornecedor.Sum(i => i.ContaAPagar.ValorPrincipal),
                        ValorDoAbatimento = 0M,
                        ValorDoDesconto = depositosDoMesmoFornecedor.Sum(i => i.ContaAPagar.ValorDosDescontos),
                        ValorDaMora = depositosDoMesmoFornecedor.Sum(i => i.ContaAPagar.ValorDosJurosProvisionados),
                        ValorDaMulta = depositosDoMesmoFornecedor.Sum(i => i.ContaAPagar.ValorDaMulta),
                        CodigoDoDocumentoDoFavorecido = string.Empty,
                        AvisoAoFavorecido = (int)TiposDeAvisoAoFavorecido.SemAviso,
                    },
                };
                lote.Depositos.Add(deposito);
            }

            // The lot's record count is two records per deposit plus the lot header and trailer,
            // so 3 deposits give 8. The value is the sum of the segment A payments, which the
            // caller uses in the file totals and the final amount check.
            lote.Rodape = new RemessaDePagamentosDTO.LoteDeDepositos.RodapeDeLote()
            {
                CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                CodigoDoLote = codigoDoLote,
                TipoDeRegistro = (int)TiposDeRegistro.RegistroTrailler,
                QuantidadeDeRegistros = lote.Depositos.Count * 2 + 2,
                ValorDosPagamentos = lote.Depositos.Sum(d => d.SegmentoA.ValorDoPagamento)
            };
            return lote;
        }

        /// <summary>
        /// Builds one segment J record per item, with no grouping by supplier. Its header fields
        /// match the deposit lot header. Nominal value and payment value are both the item's
        /// authorized value, with discounts and surcharges set to zero.
        /// </summary>
        private RemessaDePagamentosDTO.LoteDeTitulos criaLoteDeTitulosEmCobranca(int codigoDoLote, int formaDePagamento, DateTime dataDePagamento, ContaCorrenteBO contaCorrente, BancoVO banco, IEnumerable<AutorizacaoDePagamentoBO.Item> itens)
        {
            var lote = new RemessaDePagamentosDTO.LoteDeTitulos()
            {
                Cabecalho = new RemessaDePagamentosDTO.LoteDeTitulos.CabecalhoDeLote
                {
                    CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                    CodigoDoLote = codigoDoLote,
                    TipoDeRegistro = (int)TiposDeRegistro.RegistroHeader,
                    TipoDeOperacao = TiposDeOperacao.Credito,
                    TipoDePagamento = (int)TiposDePagamento.Pagamento,
                    FormaDePagamento = formaDePagamento,
                    VersaoDoLayout = banco.VersaoDoLayoutDoLoteDePagamentos,
                    TipoDeInscricaoDaEmpresa = contaCorrente.Empresa.IsJuridica ? (int)TiposDeInscricao.CNPJ : (int)TiposDeInscricao.CPF,
                    InscricaoDaEmpresa = contaCorrente.Empresa.CnpjCpf.RemoveNonNumericChars(),
                    CodigoDoConvenio = contaCorrente.CodigoDoConvenioDePagamentos,
                    CodigoDaAgencia = contaCorrente.CodigoAgenciaSemDigitoVerificador,
                    DigitoVerificadorDaAgencia = contaCorrente.DigitoVerificadorDaAgencia,
                    NumeroDaContaCorrente = contaCorrente.NumeroContaSemDigitoVerificador,
                    DigitoVerificadorDaConta = contaCorrente.DigitoVerificadorDaConta,
                    DigitoVerificadorDaAgenciaConta = contaCorrente.DigitoVerificadorDaAgenciaConta,
                    NomeDaEmpresa = contaCorrente.Empresa.RazaoSocial.Truncate(30),
                    FinalidadeDoLote = string.Empty,
                    Historico = string.Empty,
                    EnderecoDaEmpresa = contaCorrente.Empresa.EnderecoDaSede.Logradouro.Truncate(30),
                    NumeroDoLocal = contaCorrente.Empresa.EnderecoDaSede.Numero.ToInt(),
                    ComplementoDoEndereco = contaCorrente.Empresa.EnderecoDaSede.Complemento.Truncate(15),
                    NomeDaCidade = contaCorrente.Empresa.EnderecoDaSede.Municipio.Nome.Truncate(20),
                    Cep = contaCorrente.Empresa.EnderecoDaSede.Cep.ToInt(),
                    SiglaDoEstado = contaCorrente.Empresa.EnderecoDaSede.Municipio.Estado.Sigla
                },
                TitulosEmCobranca = new List<RemessaDePagamentosDTO.LoteDeTitulos.TituloEmCobranca>(),
            };

            // The counter numbers the J records within this lot only, starting again at 1 for
            // every lot.
            var numeroDoRegistroNoLoteDeTitulosEmCobranca = 0;
            foreach (var autorizacao in itens)
            {
                // A missing bar code stops the whole remittance. The exception names the payable's
                // Id.
                if (string.IsNullOrEmpty(autorizacao.ContaAPagar.CodigoDeBarras))
                {
                    throw new Exception(String.Format("Título {0} sem código de barras!", autorizacao.ContaAPagar.Id));
                }

                // The counter is raised before the record is built, so the first title gets number
                // 1.
                numeroDoRegistroNoLoteDeTitulosEmCobranca++;
                var titulo = new RemessaDePagamentosDTO.LoteDeTitulos.TituloEmCobranca()
                {
                    CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                    CodigoDoLote = codigoDoLote,
                    TipoDeRegistro = (int)TiposDeRegistro.RegistroDetalhe,
                    NumeroDoRegistro = numeroDoRegistroNoLoteDeTitulosEmCobranca,
                    Segmento = TiposDeSegmento.J,
                    TipoDeMovimento = (int)TiposDeMovimento.INCLUSAO,
                    CodigoDaInstrucao = (int)TiposDeInstrucao.INCLUSAO,
                    NomeDoFavorecido = autorizacao.ContaAPagar.Fornecedor.Nome,
                    DataDeVencimento = autorizacao.ContaAPagar.DataVencimento,
                    ValorNominalDoTitulo = autorizacao.ValorAutorizado,
                    ValorDosDescontos = 0M,
                    ValorDosAcrescimos = 0M,
                    DataDePagamento = dataDePagamento,
                    ValorDoPagamento = autorizacao.ValorAutorizado,
                    SeuNumero = autorizacao.IdContaAPagar.ToString(),
                    CodigoDeBarras = autorizacao.ContaAPagar.CodigoDeBarras,
                    CodigoDaMoeda = (int)TiposDeMoeda.REAL
                };
                lote.TitulosEmCobranca.Add(titulo);
            }

            // The lot's record count is one record per title plus the lot header and trailer, so 2
            // titles give 4.
            lote.Rodape = new RemessaDePagamentosDTO.LoteDeTitulos.RodapeDeLote
            {
                CodigoDoBanco = contaCorrente.Banco.Codigo.ToInt(),
                CodigoDoLote = codigoDoLote,
                TipoDeRegistro = (int)TiposDeRegistro.RegistroTrailler,
                QuantidadeDeRegistros = lote.TitulosEmCobranca.Count + 2,
                ValorDosPagamentos = lote.TitulosEmCobranca.Sum(d => d.ValorDoPagamento),
            };
            return lote;
        }
    }
}
