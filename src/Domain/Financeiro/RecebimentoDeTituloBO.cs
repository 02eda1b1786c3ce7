/*
 * Represents one receipt against a receivable as an object that reports its own changes, and
 * builds the IRPF entry for writing that receivable off by an advance. Setters compare, store,
 * then raise OnPropertyChanged with an hi key. Changing IdCliente or IdContaAReceber drops the
 * matching cached object, and Cliente and ContaAReceber are loaded lazily from the repository.
 * ContabilizaBaixaDeContaAReceberPorAdiantamento reads an accounting entry plus the receivable's
 * credits and invoice retentions and turns them into IRPF partidas. Some partidas stay linked to
 * their sources through PropertyChanged subscriptions. Any exception during the build yields null.
 */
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
        /// <summary>
        /// Cache for the Cliente getter, reset by the IdCliente setter.
        /// </summary>
        private ClienteFornecedorBO cliente;
        /// <summary>
        /// Cache for the ContaAReceber getter, reset by the IdContaAReceber setter.
        /// </summary>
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
        /// <summary>
        /// Multiplier applied to ValorPrincipal when the write-off spreads credits. For example,
        /// 0.9 on a principal of 500 spreads 450.
        /// </summary>
        private decimal coeficienteDeRetencao;

        public int IdContaAReceber
        {
            get
            {
                return this.idContaAReceber;
            }
            set
            {
                if (this.idContaAReceber == value)
                    return;
                this.idContaAReceber = value;
                // Dropping the cached receivable makes ContaAReceber reload for the new id. Both
                // the object key and the id key are raised.
                this.contaAReceber = null;
                OnPropertyChanged(hi.ContaAReceber);
                OnPropertyChanged(hi.IdContaAReceber);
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
                // DateTime.Equals compares ticks only, so a change of Kind alone raises no event.
                if (DateTime.Equals(this.dataRecebimento, value))
                    return;
                this.dataRecebimento = value;
                OnPropertyChanged(hi.DataRecebimento);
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
                if (DateTime.Equals(this.dataVencimento, value))
                    return;
                this.dataVencimento = value;
                OnPropertyChanged(hi.DataVencimento);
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
                // Two nulls count as equal, and null versus 0 counts as a change.
                if (Nullable.Equals(this.idContaCorrente, value))
                    return;
                this.idContaCorrente = value;
                OnPropertyChanged(hi.IdContaCorrente);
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
                // The ordinal comparison is case-sensitive, so a change of letter case alone
                // notifies.
                if (string.Equals(this.numeroDocumento, value, StringComparison.Ordinal))
                    return;
                this.numeroDocumento = value;
                OnPropertyChanged(hi.NumeroDocumento);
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
                if (string.Equals(this.numeroDoCheque, value, StringComparison.Ordinal))
                    return;
                this.numeroDoCheque = value;
                OnPropertyChanged(hi.NumeroDoCheque);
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
                if (string.Equals(this.numeroParcela, value, StringComparison.Ordinal))
                    return;
                this.numeroParcela = value;
                OnPropertyChanged(hi.NumeroParcela);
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
                if (Nullable.Equals(this.idMovimentacaoFinanceira, value))
                    return;
                this.idMovimentacaoFinanceira = value;
                OnPropertyChanged(hi.IdMovimentacaoFinanceira);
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
                if (this.idCliente == value)
                    return;
                this.idCliente = value;
                // A new client id invalidates the cached client, and both Cliente and IdCliente
                // are raised.
                this.cliente = null;
                OnPropertyChanged(hi.Cliente);
                OnPropertyChanged(hi.IdCliente);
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
                // Values equal in number but not in scale, such as 5.0m and 5.00m, raise no event.
                if (decimal.Equals(this.valorPrincipal, value))
                    return;
                this.valorPrincipal = value;
                OnPropertyChanged(hi.ValorPrincipal);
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
                if (decimal.Equals(this.valorDosJuros, value))
                    return;
                this.valorDosJuros = value;
                OnPropertyChanged(hi.ValorDosJuros);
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
                if (decimal.Equals(this.valorDaMulta, value))
                    return;
                this.valorDaMulta = value;
                OnPropertyChanged(hi.ValorDaMulta);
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
                if (decimal.Equals(this.valorDeOutrosAcrescimos, value))
                    return;
                this.valorDeOutrosAcrescimos = value;
                OnPropertyChanged(hi.ValorDeOutrosAcrescimos);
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
                if (decimal.Equals(this.valorDaVariacaoCambial, value))
                    return;
                this.valorDaVariacaoCambial = value;
                OnPropertyChanged(hi.ValorDaVariacaoCambial);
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
                if (decimal.Equals(this.valorDosDescontos, value))
                    return;
                this.valorDosDescontos = value;
                OnPropertyChanged(hi.ValorDosDescontos);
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
                if (decimal.Equals(this.valorRecebido, value))
                    return;
                this.valorRecebido = value;
                OnPropertyChanged(hi.ValorRecebido);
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
                // The same value-based decimal comparison applies here, so only a numeric change
                // notifies.
                if (decimal.Equals(this.coeficienteDeRetencao, value))
                    return;
                this.coeficienteDeRetencao = value;
                OnPropertyChanged(hi.CoeficienteDeRetencao);
            }
        }

        public ClienteFornecedorBO Cliente
        {
            get
            {
                if (this.cliente != null)
                    return this.cliente;
                // There is no repository check here, so a repository must be present before the
                // first read.
                this.cliente = this.repositorio.ClientesFornecedores.Consulta(this.IdCliente);
                // A missing client throws and nothing is cached, so the next read queries again.
                if (this.cliente == null)
                    throw new Exception("Cliente não encontrado!");
                // The loaded client gets this object's repository for its own repository-backed
                // reads.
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
                // Unlike Cliente, a missing repository is reported with its own message before any
                // lookup.
                if (this.repositorio == null)
                    throw new Exception("Sem acesso ao repositório!");
                this.contaAReceber = this.repositorio.ContasAReceber.Consulta(this.IdContaAReceber);
                if (this.contaAReceber == null)
                    throw new Exception($"Conta a receber {this.IdContaAReceber} não encontrada!");
                // Keeps any repository the loaded receivable already has and only fills it in when
                // that is null.
                this.contaAReceber.Repositorio = this.contaAReceber.Repositorio ?? this.repositorio;
                return this.contaAReceber;
            }
        }

        public LancamentoIRPFBO ContabilizaBaixaDeContaAReceberPorAdiantamento(LancamentoContabilBO lancamentoContabil)
        {
            // The whole build sits in a try whose catch returns null. A null DataReferencia, Valor
            // or IdContaIRPF, an empty Debitos list, a missing account or receivable, or a
            // division by zero all reach the caller as null rather than as an exception.
            try
            {
                // The header copies date, history (through Truncate(150)), company, document
                // number and value from the accounting entry, and records the entry's Id as
                // IdOrigem. Valor starts at the entry's value and grows with each retention below.
                var lancamentoIrpf = new LancamentoIRPFBO(this.repositorio)
                {
                    DataReferencia = lancamentoContabil.DataReferencia.Value,
                    Historico = lancamentoContabil.Historico.Truncate(150),
                    IdEmpresa = lancamentoContabil.IdEmpresa,
                    IdOrigem = lancamentoContabil.Id,
                    NumeroDocumento = lancamentoContabil.NumeroDocumento,
                    Valor = lancamentoContabil.Valor.Value
                };
                // Lets the IRPF entry receive later property changes of its source entry through
                // OrigemChanged.
                lancamentoContabil.PropertyChanged += lancamentoIrpf.OrigemChanged;
                var creditos = this.repositorio.CreditosDeContasAReceber.ListaCreditosDeContaAReceber(this.IdContaAReceber);
                var retencoes = this.repositorio.Faturas.ListaRetencoesDeContaAReceber(this.IdContaAReceber);
                // Only the first debit of the entry becomes the opening partida, and its account
                // must have IdContaIRPF set.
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
                // Links this partida to its source debit so that changes to the debit reach it.
                debito.PropertyChanged += partida.OrigemChanged;
                lancamentoIrpf.AdicionaPartida(partida);

                // Each invoice retention becomes a debit share for this receipt. The share is
                // (ValorPrincipal / receivable principal) × (receivable principal / invoice net
                // total) × retained amount, rounded to 2 places. Example: receipt 500, receivable
                // 1000, invoice net 4000 and retention 80 give 0.5 × 0.25 × 80 = 10.00.
                foreach (var retencao in retencoes)
                {
                    var contaContabil = this.repositorio.ContasContabeis.ConsultaConta(retencao.IdContaContabil);
                    // Retention partidas take the rural property of the first credit, or null when
                    // there are no credits. They carry 0 as provision ids and get no
                    // PropertyChanged link.
                    partida = new LancamentoIRPFBO.Partida()
                    {
                        Historico = retencao.NomeDoDesconto,
                        IdClienteFornecedor = this.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = creditos.FirstOrDefault()?.IdImovelRural,
                        IdLancamentoProvisao = 0,
                        IdPartidaProvisao = 0,
                        ValorDebito = decimal.Round((this.ValorPrincipal / this.ContaAReceber.ValorPrincipal) * (this.ContaAReceber.ValorPrincipal / this.ContaAReceber.Fatura.ValorTotalLiquido) * retencao.ValorDaRetencao, 2)
                    };
                    lancamentoIrpf.AdicionaPartida(partida);
                    // The header value grows by each retention debit; for example, 1000 plus 10.00
                    // becomes 1010.00. This total is what the later adjustments receive.
                    lancamentoIrpf.Valor += partida.ValorDebito.Value;
                }
                // Total of the credit values, used as the denominator when spreading the retained
                // principal. Credits summing to zero make the division throw, so the method
                // returns null.
                var soma = creditos.Sum(p => p.Valor);
                // Each credit gets (credit value / soma) × ValorPrincipal × CoeficienteDeRetencao,
                // rounded to 2 places. Example: credits of 300 and 700 with principal 500 and
                // coefficient 0.9 split 450 into 135.00 and 315.00. Rounding can leave the sum a
                // cent off.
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

                // The remaining partidas of the accounting entry are copied with their own debit,
                // credit and provision links.
                foreach (var partidaContabil in lancamentoContabil.Partidas)
                {
                    // Skips partidas already tied to a client or supplier (id set and not 0). It
                    // also skips any credit exactly equal to ValorRecebido: with ValorRecebido
                    // 450, a credit of 450.00 is left out, while 449.99 is copied.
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
                    // Keeps the copied partida linked to its source partida so that later edits to
                    // the source reach it.
                    partidaContabil.PropertyChanged += partida.OrigemChanged;
                    lancamentoIrpf.AdicionaPartida(partida);
                }

                // Runs only after every partida has been added, with the header value including
                // retentions as the target.
                lancamentoIrpf.AjustaCreditos(lancamentoIrpf.Valor);
                lancamentoIrpf.AjustaDebitos(lancamentoIrpf.Valor);
                // Zero partidas are removed and the rest consolidated only after both adjustments,
                // so those steps see the adjusted values.
                lancamentoIrpf.RemovePartidasZeradas();
                lancamentoIrpf.ConsolidaPartidas();

                return lancamentoIrpf;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Leaves repositorio null, so one must be supplied some other way. Without it
        /// ContaAReceber throws its own message and the write-off returns null.
        /// </summary>
        public RecebimentoDeTituloBO()
        {

        }
    }
}
