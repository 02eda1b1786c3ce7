using Constants;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra;
using System;
using Domain.IRPF;
using System.Linq;
using Infra.TypeExtension;
using Domain.ContabilidadeGerencial;
using hi = Constants.HumanInterfaces.RecebimentoDeTitulo;

namespace Domain.Financeiro
{
    public class RecebimentoDeTituloBO : BasicBO
    {
        private ClienteFornecedorBO cliente;
        private ContaAReceberBO contaAReceber;
        private int idContaAReceber;
        private DateTime dataRecebimento;
        private DateTime dataVencimento;
        private int? idContaCorrente;
        private string numeroDocumento;
        private string numeroDoCheque;
        private string numeroParcela;
        private int? idMovimentacaoFinanceira;
        private int idCliente;
        private decimal valorPrincipal;
        private decimal valorDosJuros;
        private decimal valorDaMulta;
        private decimal valorDeOutrosAcrescimos;
        private decimal valorDaVariacaoCambial;
        private decimal valorDosDescontos;
        private decimal valorRecebido;
        private decimal coeficienteDeRetencao;

        public int IdContaAReceber
        {
            get
            {
                return this.idContaAReceber;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (titulo.idContaAReceber == value)
                    return;
                titulo.idContaAReceber = value;
                titulo.contaAReceber = null;
                titulo.OnPropertyChanged(hi.ContaAReceber);
                titulo.OnPropertyChanged(hi.IdContaAReceber);
            }
        }

        public DateTime DataRecebimento
        {
            get
            {
                return this.dataRecebimento;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (DateTime.Equals(titulo.dataRecebimento, value))
                    return;
                titulo.dataRecebimento = value;
                titulo.OnPropertyChanged(hi.DataRecebimento);
            }
        }

        public DateTime DataVencimento
        {
            get
            {
                return this.dataVencimento;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (DateTime.Equals(titulo.dataVencimento, value))
                    return;
                titulo.dataVencimento = value;
                titulo.OnPropertyChanged(hi.DataVencimento);
            }
        }

        public int? IdContaCorrente
        {
            get
            {
                return this.idContaCorrente;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idContaCorrente, value))
                    return;
                titulo.idContaCorrente = value;
                titulo.OnPropertyChanged(hi.IdContaCorrente);
            }
        }

        public string NumeroDocumento
        {
            get
            {
                return this.numeroDocumento;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroDocumento, value, StringComparison.Ordinal))
                    return;
                titulo.numeroDocumento = value;
                titulo.OnPropertyChanged(hi.NumeroDocumento);
            }
        }

        public string NumeroDoCheque
        {
            get
            {
                return this.numeroDoCheque;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroDoCheque, value, StringComparison.Ordinal))
                    return;
                titulo.numeroDoCheque = value;
                titulo.OnPropertyChanged(hi.NumeroDoCheque);
            }
        }

        public string NumeroParcela
        {
            get
            {
                return this.numeroParcela;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroParcela, value, StringComparison.Ordinal))
                    return;
                titulo.numeroParcela = value;
                titulo.OnPropertyChanged(hi.NumeroParcela);
            }
        }

        public int? IdMovimentacaoFinanceira
        {
            get
            {
                return this.idMovimentacaoFinanceira;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idMovimentacaoFinanceira, value))
                    return;
                titulo.idMovimentacaoFinanceira = value;
                titulo.OnPropertyChanged(hi.IdMovimentacaoFinanceira);
            }
        }

        public int IdCliente
        {
            get
            {
                return this.idCliente;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (titulo.idCliente == value)
                    return;
                titulo.idCliente = value;
                titulo.cliente = null;
                titulo.OnPropertyChanged(hi.Cliente);
                titulo.OnPropertyChanged(hi.IdCliente);
            }
        }

        public decimal ValorPrincipal
        {
            get
            {
                return this.valorPrincipal;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorPrincipal, value))
                    return;
                titulo.valorPrincipal = value;
                titulo.OnPropertyChanged(hi.ValorPrincipal);
            }
        }

        public decimal ValorDosJuros
        {
            get
            {
                return this.valorDosJuros;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDosJuros, value))
                    return;
                titulo.valorDosJuros = value;
                titulo.OnPropertyChanged(hi.ValorDosJuros);
            }
        }

        public decimal ValorDaMulta
        {
            get
            {
                return this.valorDaMulta;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDaMulta, value))
                    return;
                titulo.valorDaMulta = value;
                titulo.OnPropertyChanged(hi.ValorDaMulta);
            }
        }

        public decimal ValorDeOutrosAcrescimos
        {
            get
            {
                return this.valorDeOutrosAcrescimos;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDeOutrosAcrescimos, value))
                    return;
                titulo.valorDeOutrosAcrescimos = value;
                titulo.OnPropertyChanged(hi.ValorDeOutrosAcrescimos);
            }
        }

        public decimal ValorDaVariacaoCambial
        {
            get
            {
                return this.valorDaVariacaoCambial;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDaVariacaoCambial, value))
                    return;
                titulo.valorDaVariacaoCambial = value;
                titulo.OnPropertyChanged(hi.ValorDaVariacaoCambial);
            }
        }

        public decimal ValorDosDescontos
        {
            get
            {
                return this.valorDosDescontos;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDosDescontos, value))
                    return;
                titulo.valorDosDescontos = value;
                titulo.OnPropertyChanged(hi.ValorDosDescontos);
            }
        }

        public decimal ValorRecebido
        {
            get
            {
                return this.valorRecebido;
            }
            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorRecebido, value))
                    return;
                titulo.valorRecebido = value;
                titulo.OnPropertyChanged(hi.ValorRecebido);
            }
        }

        public decimal CoeficienteDeRetencao
        {
            get
            {
                return this.coeficienteDeRetencao;
            }

            set
            {
                RecebimentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.coeficienteDeRetencao, value))
                    return;
                titulo.coeficienteDeRetencao = value;
                titulo.OnPropertyChanged(hi.CoeficienteDeRetencao);
            }
        }

        public ClienteFornecedorBO Cliente
        {
            get
            {
                if (this.cliente != null)
                    return this.cliente;
                this.cliente = this.repositorio.ClientesFornecedores.Consulta(this.IdCliente);
                if (this.cliente == null)
                    throw new Exception("Cliente não encontrado!");
                this.cliente.Repositorio = this.repositorio;
                return this.cliente;
            }
        }

        public ContaAReceberBO ContaAReceber
        {
            get
            {
                if (this.contaAReceber != null)
                    return this.contaAReceber;
                if (this.repositorio == null)
                    throw new Exception("Sem acesso ao repositório!");
                this.contaAReceber = this.repositorio.ContasAReceber.Consulta(this.IdContaAReceber);
                if (this.contaAReceber == null)
                    throw new Exception($"Conta a receber {this.IdContaAReceber} não encontrada!");
                this.contaAReceber.Repositorio = this.contaAReceber.Repositorio ?? this.repositorio;
                return this.contaAReceber;
            }
        }

        public LancamentoIRPFBO ContabilizaBaixaDeContaAReceberPorAdiantamento(LancamentoContabilBO lancamentoContabil)
        {
            try
            {
                var lancamentoIrpf = new LancamentoIRPFBO(this.repositorio)
                {
                    DataReferencia = lancamentoContabil.DataReferencia.Value,
                    Historico = lancamentoContabil.Historico.Truncate(150),
                    IdEmpresa = lancamentoContabil.IdEmpresa,
                    IdOrigem = lancamentoContabil.Id,
                    NumeroDocumento = lancamentoContabil.NumeroDocumento,
                    Valor = lancamentoContabil.Valor.Value
                };
                lancamentoContabil.PropertyChanged += lancamentoIrpf.OrigemChanged;
                var creditos = this.repositorio.CreditosDeContasAReceber.ListaCreditosDeContaAReceber(this.IdContaAReceber);
                var retenções = this.repositorio.Faturas.ListaRetencoesDeContaAReceber(this.IdContaAReceber);
                var debito = lancamentoContabil.Debitos.First();
                var contaProvisao = this.repositorio.ContasContabeis.ConsultaConta(debito.IdContaContabil);
                var partida = new LancamentoIRPFBO.Partida()
                {
                    Historico = debito.Historico,
                    IdContaIRPF = contaProvisao.IdContaIRPF.Value,
                    IdImovelRural = debito.IdImovelRural,
                    IdLancamentoProvisao = debito.IdLancamento,
                    IdPartidaProvisao = debito.Id,
                    ValorDebito = debito.ValorDebito,
                };
                debito.PropertyChanged += partida.OrigemChanged;
                lancamentoIrpf.AdicionaPartida(partida);

                foreach (var retençao in retenções)
                {
                    var contaContabil = this.repositorio.ContasContabeis.ConsultaConta(retençao.IdContaContabil);
                    partida = new LancamentoIRPFBO.Partida()
                    {
                        Historico = retençao.NomeDoDesconto,
                        IdClienteFornecedor = this.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = creditos.FirstOrDefault()?.IdImovelRural,
                        IdLancamentoProvisao = 0,
                        IdPartidaProvisao = 0,
                        ValorDebito = decimal.Round((this.ValorPrincipal / this.ContaAReceber.ValorPrincipal) * (this.ContaAReceber.ValorPrincipal / this.ContaAReceber.Fatura.ValorTotalLiquido) * retençao.ValorDaRetencao, 2)
                    };
                    lancamentoIrpf.AdicionaPartida(partida);
                    lancamentoIrpf.Valor += partida.ValorDebito.Value;
                }
                var soma = creditos.Sum(p => p.Valor);
                foreach (var credito in creditos)
                {
                    var contaContabil = this.repositorio.ContasContabeis.ConsultaConta(credito.IdContaContabil);

                    partida = new LancamentoIRPFBO.Partida()
                    {
                        Historico = credito.Historico,
                        IdClienteFornecedor = this.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = credito.IdImovelRural,
                        IdLancamentoProvisao = credito.IdLancamento,
                        IdPartidaProvisao = credito.IdPartida,
                        ValorCredito = decimal.Round((credito.Valor / soma) * (this.ValorPrincipal * this.CoeficienteDeRetencao), 2)
                    };
                    lancamentoIrpf.AdicionaPartida(partida);
                }

                foreach (var partidaContabil in lancamentoContabil.Partidas)
                {
                    if (
                        (partidaContabil.IdClienteFornecedor != null && partidaContabil.IdClienteFornecedor != 0)
                        || (partidaContabil.ValorCredito != null && partidaContabil.ValorCredito.Value == this.ValorRecebido)
                        )
                        continue;
                    var contaContabil = this.repositorio.ContasContabeis.ConsultaConta(partidaContabil.IdContaContabil);
                    partida = new LancamentoIRPFBO.Partida()
                    {
                        IdClienteFornecedor = this.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = creditos.FirstOrDefault()?.IdImovelRural,
                        IdLancamentoProvisao = partidaContabil.IdLancamento,
                        IdPartidaProvisao = partidaContabil.Id,
                        ValorDebito = partidaContabil.ValorDebito,
                        ValorCredito = partidaContabil.ValorCredito
                    };
                    partidaContabil.PropertyChanged += partida.OrigemChanged;
                    lancamentoIrpf.AdicionaPartida(partida);
                }

                lancamentoIrpf.AjustaCreditos(lancamentoIrpf.Valor);
                lancamentoIrpf.AjustaDebitos(lancamentoIrpf.Valor);
                lancamentoIrpf.RemovePartidasZeradas();
                lancamentoIrpf.ConsolidaPartidas();

                return lancamentoIrpf;
            }
            catch
            {
                return null;
            }
        }

        public RecebimentoDeTituloBO()
        {

        }
    }
}
