/*
 * Holds one batch payment of payable titles, with the payment lines, the titles being settled, the
 * ledger classifications for discount, fine, interest, other additions and exchange variation, and
 * the payees to notify. Every setter skips equal values and otherwise raises change notification
 * under a hi constant; setters whose value feeds a computed property also raise that property's
 * name. AtualizaTitulos folds each Pagamento's amounts into its matching ContaAPagar.
 * DivideEmParcelas splits every Pagamento according to Parcelamento, and PagamentosDaParcela reads
 * those splits back, so DivideEmParcelas must run before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Text;
using DataTransfer.DTO;
using Domain.entity;
using Newtonsoft.Json;
using hi = Constants.HumanInterfaces.PagamentoDeTituloES;

namespace Domain.dto
{
    public class PagamentoDeTitulosDTO : DTOBase
    {
        bool isConsolidado;
        public bool IsConsolidado
        {
            get { return isConsolidado; }
            // The early return means assigning the current value raises no notification, so bound
            // listeners only hear real changes; every setter below follows the same rule.
            set { if (this.isConsolidado == value) return; isConsolidado = value;  OnPropertyChanged(hi.IsConsolidado); }
        }
        BindingList<Pagamento> pagamentos;
        public BindingList<Pagamento> Pagamentos
        {
            get { return pagamentos; }
            // BindingList does not override Equals, so this is a reference check: editing items
            // inside the same list raises nothing here, only assigning a different list does.
            set { if (Object.Equals(this.pagamentos, value)) return; pagamentos = value;  OnPropertyChanged(hi.Pagamentos); }
        }
        List<Domain.entity.ContaAPagar> titulosPagos;
        public List<Domain.entity.ContaAPagar> TitulosPagos
        {
            get { return titulosPagos; }
            // IdsTitulosPagos is computed from this list, so its notification is raised too,
            // letting bindings on the ids refresh.
            set { if (Object.Equals(this.titulosPagos, value)) return; titulosPagos = value;  OnPropertyChanged(hi.IdsTitulosPagos); OnPropertyChanged(hi.TitulosPagos); }

        }
        public List<int> IdsTitulosPagos
        {
            get
            {
                // The list is rebuilt on each read, so adding to the returned list never changes
                // TitulosPagos; a null or empty TitulosPagos yields an empty list, not null.
                if (TitulosPagos != null && TitulosPagos.Any())
                    return TitulosPagos.Select(t => t.Id).ToList();
                return new List<int>();
            }
        }

        /// <summary>
        /// True whenever the paying company differs from IdEmpresa, e.g. IdEmpresa 3 and
        /// IdEmpresaPagadora 5 gives true; both setters below raise this name because either side
        /// can flip it.
        /// </summary>
        public bool IsTitulosDeColigada { get { return this.IdEmpresaPagadora != IdEmpresa; } }

        DateTime dataDePagamento;
        public DateTime DataDePagamento
        {
            get { return dataDePagamento; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind, so assigning the same instant
                // with a different Kind returns here and the stored Kind stays as it was.
                if (DateTime.Equals(dataDePagamento, value))
                    return;
                // SpecifyKind only relabels the value as UTC without shifting the clock time, so a
                // local 10:00 is kept as 10:00 UTC.
                dataDePagamento = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                OnPropertyChanged(hi.DataDePagamento);
            }
        }
        int idContaSacada;
        public int IdContaSacada
        {
            get { return idContaSacada; }
            set { if (this.idContaSacada == value) return; idContaSacada = value;  OnPropertyChanged(hi.IdContaSacada); }
        }
        int idEmpresa;
        public int IdEmpresa
        {
            get { return idEmpresa; }
            set { 
                if (this.idEmpresa == value) 
                    return;
                this.idEmpresa = value;
                // The computed flag is announced before IdEmpresa itself; IdEmpresaPagadora below
                // uses the same order.
                OnPropertyChanged(hi.IsTitulosDeColigada); 
                OnPropertyChanged(hi.IdEmpresa); 
            }
        }
        int idEmpresaPagadora;
        public int IdEmpresaPagadora
        {
            get { return idEmpresaPagadora; }
            set { 
                if (this.idEmpresaPagadora == value) 
                    return;

                this.idEmpresaPagadora = value;
                OnPropertyChanged(hi.IsTitulosDeColigada); 
                OnPropertyChanged(hi.IdEmpresaPagadora); 
            }
        }
        string formaDePagamento;
        public string FormaDePagamento
        {
            get { return formaDePagamento; }
            // Ordinal comparison is case-sensitive, so changing only letter case still counts as a
            // change; two nulls compare equal and raise nothing.
            set { if (String.Equals(this.formaDePagamento, value, StringComparison.Ordinal)) return; formaDePagamento = value;  OnPropertyChanged(hi.FormaDePagamento); }
        }
        string numeroDoCheque;
        public string NumeroDoCheque
        {
            get { return numeroDoCheque; }
            set { if (String.Equals(this.numeroDoCheque, value, StringComparison.Ordinal)) return; numeroDoCheque = value;  OnPropertyChanged(hi.NumeroDoCheque); }
        }
        string numeroDoComprovante;
        public string NumeroDoComprovante
        {
            get { return numeroDoComprovante; }
            set { if (String.Equals(this.numeroDoComprovante, value, StringComparison.Ordinal)) return; numeroDoComprovante = value;  OnPropertyChanged(hi.NumeroDoComprovante); }
        }
        bool notificarFavorecidos;
        public bool NotificarFavorecidos
        {
            get { return notificarFavorecidos; }
            set { if (this.notificarFavorecidos == value) return; notificarFavorecidos = value;  OnPropertyChanged(hi.NotificarFavorecidos); }
        }
        bool anexarRecibo;
        public bool AnexarRecibo
        {
            get { return anexarRecibo; }
            set { if (this.anexarRecibo == value) return; anexarRecibo = value;  OnPropertyChanged(hi.AnexarRecibo); }
        }
        int? idModeloDoRecibo;
        public int? IdModeloDoRecibo
        {
            get { return idModeloDoRecibo; }
            // Nullable.Equals treats two nulls as equal, so clearing an already empty id raises
            // nothing.
            set { if (Nullable.Equals(this.idModeloDoRecibo, value)) return; idModeloDoRecibo = value;  OnPropertyChanged(hi.IdModeloDoRecibo); }
        }
        ParcelamentoDTO parcelamento;
        public ParcelamentoDTO Parcelamento
        {
            get { return parcelamento; }
            set { if (Object.Equals(this.parcelamento, value)) return; parcelamento = value;  OnPropertyChanged(hi.Parcelamento); }
        }
        ClassificacaoContabil classificacaoDesconto;
        public ClassificacaoContabil ClassificacaoDesconto
        {
            get { return classificacaoDesconto; }
            // Each of the five classification setters also raises IdsCentrosDeCustos, because that
            // list is gathered from all five.
            set { if (Object.Equals(this.classificacaoDesconto, value)) return; classificacaoDesconto = value;  OnPropertyChanged(hi.IdsCentrosDeCustos); OnPropertyChanged(hi.ClassificacaoDesconto); }
        }
        ClassificacaoContabil classificacaoMulta;
        public ClassificacaoContabil ClassificacaoMulta
        {
            get { return classificacaoMulta; }
            set { if (Object.Equals(this.classificacaoMulta, value)) return; classificacaoMulta = value; OnPropertyChanged(hi.IdsCentrosDeCustos); OnPropertyChanged(hi.ClassificacaoMulta); }
        }
        ClassificacaoContabil classificacaoJuros;
        public ClassificacaoContabil ClassificacaoJuros
        {
            get { return classificacaoJuros; }
            set { if (Object.Equals(this.classificacaoJuros, value)) return; classificacaoJuros = value;  OnPropertyChanged(hi.IdsCentrosDeCustos); OnPropertyChanged(hi.ClassificacaoJuros); }
        }
        ClassificacaoContabil classificacaoOutrosAcrescimos;
        public ClassificacaoContabil ClassificacaoOutrosAcrescimos
        {
            get { return classificacaoOutrosAcrescimos; }
            set { if (Object.Equals(this.classificacaoOutrosAcrescimos, value)) return; classificacaoOutrosAcrescimos = value;  OnPropertyChanged(hi.IdsCentrosDeCustos); OnPropertyChanged(hi.ClassificacaoOutrosAcrescimos); }
        }
        ClassificacaoContabil classificacaoVariacaoCambial;
        public ClassificacaoContabil ClassificacaoVariacaoCambial
        {
            get { return classificacaoVariacaoCambial; }
            set { if (Object.Equals(this.classificacaoVariacaoCambial, value)) return; classificacaoVariacaoCambial = value;  OnPropertyChanged(hi.IdsCentrosDeCustos); OnPropertyChanged(hi.ClassificacaoVariacaoCambial); }
        }
        public List<int> IdsCentrosDeCustos
        {
            get
            {
                // Reads the classifications in fixed order, discount, fine, interest, other
                // additions, exchange variation, skipping null classifications and ones without a
                // cost center; e.g. discount 7, fine null, interest 7, other 9 gives [7, 9].
                var ids = new List<int>();
                if (ClassificacaoDesconto?.IdCentroDeCusto.HasValue == true)
                    ids.Add(ClassificacaoDesconto.IdCentroDeCusto.Value);
                if (ClassificacaoMulta?.IdCentroDeCusto.HasValue == true)
                    ids.Add(ClassificacaoMulta.IdCentroDeCusto.Value);
                if (ClassificacaoJuros?.IdCentroDeCusto.HasValue == true)
                    ids.Add(ClassificacaoJuros.IdCentroDeCusto.Value);
                if (ClassificacaoOutrosAcrescimos?.IdCentroDeCusto.HasValue == true)
                    ids.Add(ClassificacaoOutrosAcrescimos.IdCentroDeCusto.Value);
                if (ClassificacaoVariacaoCambial?.IdCentroDeCusto.HasValue == true)
                    ids.Add(ClassificacaoVariacaoCambial.IdCentroDeCusto.Value);
                // Duplicates are removed so a center shared by several classifications appears
                // once; an empty list is returned as is.
                if (ids.Any())
                    ids = ids.Distinct().ToList();
                return ids;
            }
        }
        List<Favorecido> favorecidos;
        public List<Favorecido> Favorecidos
        {
            get { return favorecidos; }
            set 
            {
                // This compares list references; the Favorecido equality override is not used
                // here.
                if (Object.Equals(this.favorecidos, value))
                    return;
                favorecidos = value;  
                // The list of changed emails is derived from Favorecidos, so it is announced along
                // with it.
                OnPropertyChanged(hi.FavorecidosComEmailAlterado); 
                OnPropertyChanged(hi.Favorecidos); 
            }
        }
        public List<Favorecido> FavorecidosComEmailAlterado
        {
            get 
            {
                if (Favorecidos != null)
                {
                    // Uses string inequality, which is ordinal and case-sensitive, so a change of
                    // letter case or a null Email against an empty EmailOriginal both count as
                    // altered.
                    return Favorecidos.Where(f => f.Email != f.EmailOriginal).ToList();
                }
                // Unlike IdsTitulosPagos, this returns null rather than an empty list when there
                // are no payees.
                return null;
            }
        }
        List<OrigemDeContaAPagarDTO> origens;
        /// <summary>
        /// Excluded from data-contract serialization, so this list is only carried in memory.
        /// </summary>
        [IgnoreDataMember]
        public List<OrigemDeContaAPagarDTO> Origens
        {
            get { return origens; }
            set { if (Object.Equals(this.origens, value)) return; origens = value;  OnPropertyChanged(hi.Origens); }
        }

        #region Procedimentos
        /// <summary>
        /// Needs TitulosPagos and Pagamentos set; ToDictionary throws if two titles share an Id.
        /// Several payments for the same title accumulate into it, and titles already updated keep
        /// their changes if a later payment has no matching title and the method throws.
        /// </summary>
        public void AtualizaTitulos()
        {
            var titulos = TitulosPagos.ToDictionary(t => t.Id);
            foreach (var pagamento in Pagamentos)
            {
                if (!titulos.ContainsKey(pagamento.IdContaAPagar))
                    throw new Exception(String.Format("Título {0} não encontrado!", pagamento.IdContaAPagar));

                var titulo = titulos[pagamento.IdContaAPagar];

                // Fine, other additions, discounts and paid interest are added to the title's
                // running totals rather than replacing them.
                titulo.ValorDaMulta += pagamento.ValorDaMulta;

                titulo.ValorDeOutrosAcrescimos += pagamento.ValorDeOutrosAcrescimos;
                titulo.ValorDosDescontos += pagamento.ValorDosDescontos;
                titulo.ValorDosJurosPagos += pagamento.ValorDosJuros;
                // The interest write-off reduces the provisioned interest, so that provision does
                // not also count toward Valor below.
                titulo.ValorDosJurosProvisionados -= pagamento.ValorBaixaProvisaoJuros;
                // The exchange variation is only taken when the title has none yet; later payments
                // with their own variation leave the title's value as it is.
                if ((titulo.ValorDaVariacaoCambial == 0M) && (pagamento.ValorDaVariacaoCambial != 0M))
                    titulo.ValorDaVariacaoCambial = pagamento.ValorDaVariacaoCambial;

                // Valor is recomputed from the updated components, e.g. principal 1000, discounts
                // 50, provisioned interest 20, paid interest 10, fine 5 and nothing else gives
                // 985.
                titulo.Valor = titulo.ValorPrincipal - titulo.ValorDosDescontos
                    + titulo.ValorDosJurosProvisionados + titulo.ValorDosJurosPagos
                    + titulo.ValorDaMulta + titulo.ValorDeOutrosAcrescimos
                    + titulo.ValorDaVariacaoCambial;
                // ValorParaPagamento excludes ValorBaixaProvisaoJuros, so the write-off changes
                // what is owed but not what is recorded as paid.
                titulo.ValorPago += pagamento.ValorParaPagamento;

                titulo.ValorPrincipalPago += pagamento.ValorPrincipal;
                titulo.ValorDaMultaPaga += pagamento.ValorDaMulta;
                titulo.ValorDeOutrosAcrescimosPagos += pagamento.ValorDeOutrosAcrescimos;
                titulo.ValorDaVariacaoCambialPaga += pagamento.ValorDaVariacaoCambial;
                titulo.ValorDosDescontosAplicados += pagamento.ValorDosDescontos;

                // Every title touched gets the batch's single payment date.
                titulo.DataDoUltimoPagamento = DataDePagamento;
            }
        }
        public void VinculaNotificacoes(IEnumerable<NotificacaoDePagamentoDTO> notificacoes)
        {
            // Null or empty input leaves every payment's IdNotificacao unchanged.
            if (notificacoes == null || !notificacoes.Any())
                return;
            // ToDictionary throws if two notifications share a supplier, so at most one
            // notification per supplier is expected.
            var notificacoesPorFornecedor = notificacoes.ToDictionary(n => n.IdFornecedor);
            foreach (var pagamento in Pagamentos)
            {
                // Payments whose supplier has no notification keep whatever IdNotificacao they
                // already had.
                if (notificacoesPorFornecedor.ContainsKey(pagamento.IdFornecedor))
                {
                    var notificacao = notificacoesPorFornecedor[pagamento.IdFornecedor];
                    pagamento.IdNotificacao = notificacao.Id;
                }
            }
        }
        /// <summary>
        /// Each payment splits itself using the same Parcelamento, which replaces any earlier
        /// Parcelas on that payment.
        /// </summary>
        public void DivideEmParcelas()
        {
            foreach (var pagamento in Pagamentos)
            {
                pagamento.DivideEmParcelas(Parcelamento);
            }
        }

        /// <summary>
        /// numeroDaParcela is 1-based; a payment not yet split has null Parcelas, and a number
        /// beyond the installment count throws.
        /// </summary>
        public List<Pagamento> PagamentosDaParcela(int numeroDaParcela)
        {
            var pagamentos = new List<Pagamento>();
            foreach (var pagamento in this.Pagamentos)
	        {
                // The installment objects themselves are collected, so edits to the returned items
                // change the payment's Parcelas.
                pagamentos.Add(pagamento.Parcelas[numeroDaParcela - 1]);		 
	        }
            return pagamentos;
        }
        #endregion

        #region Complexos
        /// <summary>
        /// One payment line for a single payable title; its value setters also raise
        /// ValorParaPagamento, since that total is computed from them.
        /// </summary>
        public class Pagamento : DataTransfer.DTO.DTOBase
        {
            int id;
            public int Id 
            {
                get { return id; }
                set { if (this.id == value) return; id = value; OnPropertyChanged(hi.Id); }
            }
            int idContaAPagar;
            public int IdContaAPagar
            {
                get { return idContaAPagar; }
                set { if (this.idContaAPagar == value) return; idContaAPagar = value;  OnPropertyChanged(hi.IdContaAPagar); }
            }
            DateTime dataVencimento;
            public DateTime DataVencimento
            {
                get { return dataVencimento; }
                set
                {
                    if (DateTime.Equals(dataVencimento, value))
                        return;
                    dataVencimento = value;
                    OnPropertyChanged(hi.DataVencimento);
                }
            }
            string numeroDocumento;
            public string NumeroDocumento
            {
                get { return numeroDocumento; }
                set { if (String.Equals(this.numeroDocumento, value, StringComparison.Ordinal)) return; numeroDocumento = value;  OnPropertyChanged(hi.NumeroDocumento); }
            }
            decimal valorPrincipal;
            public decimal ValorPrincipal
            {
                get { return valorPrincipal; }
                set { if (Decimal.Equals(this.valorPrincipal, value)) return; valorPrincipal = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorPrincipal); }
            }
            decimal valorDosJuros;
            public decimal ValorDosJuros
            {
                get { return valorDosJuros; }
                set { if (Decimal.Equals(this.valorDosJuros, value)) return; valorDosJuros = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorDosJuros); }
            }
            decimal valorDaMulta;
            public decimal ValorDaMulta
            {
                get { return valorDaMulta; }
                set { if (Decimal.Equals(this.valorDaMulta, value)) return; valorDaMulta = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorDaMulta); }
            }
            decimal valorDeOutrosAcrescimos;
            public decimal ValorDeOutrosAcrescimos
            {
                get { return valorDeOutrosAcrescimos; }
                set { if (Decimal.Equals(this.valorDeOutrosAcrescimos, value)) return; valorDeOutrosAcrescimos = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorDeOutrosAcrescimos); }
            }
            decimal valorDaVariacaoCambial;
            public decimal ValorDaVariacaoCambial
            {
                get { return valorDaVariacaoCambial; }
                set { if (Decimal.Equals(this.valorDaVariacaoCambial, value)) return; valorDaVariacaoCambial = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorDaVariacaoCambial); }
            }
            decimal valorDosDescontos;
            public decimal ValorDosDescontos
            {
                get { return valorDosDescontos; }
                set { if (Decimal.Equals(this.valorDosDescontos, value)) return; valorDosDescontos = value;  OnPropertyChanged(hi.ValorParaPagamento); OnPropertyChanged(hi.ValorDosDescontos); }
            }
            decimal valorBaixaProvisaoJuros;
            public decimal ValorBaixaProvisaoJuros
            {
                get { return valorBaixaProvisaoJuros; }
                // Does not raise ValorParaPagamento, because the interest write-off is not part of
                // that total.
                set { if (Decimal.Equals(this.valorBaixaProvisaoJuros, value)) return; valorBaixaProvisaoJuros = value; OnPropertyChanged(hi.ValorBaixaProvisaoJuros); }
            }
            public decimal ValorParaPagamento
            {
                get
                {
                    // Discount is the only subtracted part, e.g. principal 1000, discount 50, fine
                    // 20, interest 10, other additions 5 gives 985.
                    return ValorPrincipal - ValorDosDescontos + ValorDaMulta + ValorDosJuros
                        + ValorDaVariacaoCambial + ValorDeOutrosAcrescimos;
                }
            }
            int? idMovimentacaoFinanceira;
            public int? IdMovimentacaoFinanceira
            {
                get { return idMovimentacaoFinanceira; }
                set { if (Nullable.Equals(this.idMovimentacaoFinanceira, value)) return; idMovimentacaoFinanceira = value;  OnPropertyChanged(hi.IdMovimentacaoFinanceira); }
            }
            int idFornecedor;
            public int IdFornecedor
            {
                get { return idFornecedor; }
                set { if (this.idFornecedor == value) return; idFornecedor = value;  OnPropertyChanged(hi.IdFornecedor); }
            }
            string nomeDoFornecedor;
            public string NomeDoFornecedor
            {
                get { return nomeDoFornecedor; }
                set { if (String.Equals(this.nomeDoFornecedor, value, StringComparison.Ordinal)) return; nomeDoFornecedor = value;  OnPropertyChanged(hi.NomeDoFornecedor); }
            }
            int idAnoAgricola;
            public int IdAnoAgricola
            {
                get { return idAnoAgricola; }
                set { if (this.idAnoAgricola == value) return; idAnoAgricola = value;  OnPropertyChanged(hi.IdAnoAgricola); }
            }
            string numeroParcela;
            public string NumeroParcela
            {
                get { return numeroParcela; }
                set { if (String.Equals(this.numeroParcela, value, StringComparison.Ordinal)) return; numeroParcela = value;  OnPropertyChanged(hi.NumeroParcela); }
            }
            int? idNotificacao;
            public int? IdNotificacao
            {
                get { return idNotificacao; }
                set { if (Nullable.Equals(this.idNotificacao, value)) return; idNotificacao = value; OnPropertyChanged(hi.IdNotificacao); }
            }
            string origemDaContaAPagar;
            public string OrigemDaContaAPagar
            {
                get { return origemDaContaAPagar; }
                set { if (String.Equals(this.origemDaContaAPagar, value, StringComparison.Ordinal)) return; origemDaContaAPagar = value;  OnPropertyChanged(hi.OrigemDaContaAPagar); }
            }
            List<Pagamento> parcelas;
            public List<Pagamento> Parcelas
            {
                get { return parcelas; }
                // Only DivideEmParcelas assigns this, so it stays null until that method runs.
                private set { if (Object.Equals(this.parcelas, value)) return; parcelas = value; OnPropertyChanged(hi.Parcelas); }
            }
            /// <summary>
            /// Builds new payments for each installment, copying due date, title, supplier and
            /// document data but not Id, IdMovimentacaoFinanceira, IdNotificacao or
            /// OrigemDaContaAPagar.
            /// </summary>
            public void DivideEmParcelas(ParcelamentoDTO parcelamento)
            {
                Parcelas = new List<Pagamento>();
                foreach (var parc in parcelamento.Parcelas)
                {
                    // Each installment's share is its value over the total; a zero ValorTotal
                    // makes decimal division throw DivideByZeroException.
                    var perc = parc.Valor / parcelamento.ValorTotal;

                    var parcela = new Pagamento();
                    parcela.DataVencimento = this.DataVencimento;
                    parcela.IdContaAPagar = this.IdContaAPagar;
                    parcela.IdFornecedor = this.IdFornecedor;
                    parcela.NomeDoFornecedor = this.NomeDoFornecedor;
                    parcela.IdAnoAgricola = this.IdAnoAgricola;

                    parcela.NumeroDocumento = this.NumeroDocumento;
                    // Labels the installment as number over count, e.g. "2/3".
                    parcela.NumeroParcela = String.Format("{0}/{1}", parc.Numero, parcelamento.NumeroDeParcelas);

                    // Decimal.Round with no mode rounds midpoints to the even digit, so each
                    // component is cut to cents on its own.
                    parcela.ValorPrincipal = Decimal.Round(this.ValorPrincipal * perc, 2);
                    parcela.ValorDosDescontos = Decimal.Round(this.ValorDosDescontos * perc, 2);
                    parcela.ValorDosJuros = Decimal.Round(this.ValorDosJuros * perc, 2);
                    parcela.ValorDaMulta = Decimal.Round(this.ValorDaMulta * perc, 2);
                    parcela.ValorDeOutrosAcrescimos = Decimal.Round(this.ValorDeOutrosAcrescimos * perc, 2);
                    parcela.ValorDaVariacaoCambial = Decimal.Round(this.ValorDaVariacaoCambial * perc, 2);
                    parcela.ValorBaixaProvisaoJuros = Decimal.Round(this.ValorBaixaProvisaoJuros * perc, 2);
                    Parcelas.Add(parcela);
                }
                // Rounding leftovers go to the last installment so components add back to the
                // original: principal 100 in three equal parts gives 33.33 each, sum 99.99, and
                // the last becomes 33.34. An empty installment list makes Last throw.
                Parcelas.Last().ValorPrincipal += this.ValorPrincipal - Parcelas.Sum(p => p.ValorPrincipal);
                Parcelas.Last().ValorDosDescontos += this.ValorDosDescontos - Parcelas.Sum(p => p.ValorDosDescontos);
                Parcelas.Last().ValorDosJuros += this.ValorDosJuros - Parcelas.Sum(p => p.ValorDosJuros);
                Parcelas.Last().ValorDaMulta += this.ValorDaMulta - Parcelas.Sum(p => p.ValorDaMulta);
                Parcelas.Last().ValorDeOutrosAcrescimos += this.ValorDeOutrosAcrescimos - Parcelas.Sum(p => p.ValorDeOutrosAcrescimos);
                Parcelas.Last().ValorDaVariacaoCambial += this.ValorDaVariacaoCambial - Parcelas.Sum(p => p.ValorDaVariacaoCambial);
                Parcelas.Last().ValorBaixaProvisaoJuros += this.ValorBaixaProvisaoJuros - Parcelas.Sum(p => p.ValorBaixaProvisaoJuros);
            }
        }
        #endregion

        #region Auxiliares

        /// <summary>
        /// Ledger account assignment for one kind of amount; Referencia names that kind in every
        /// validation message.
        /// </summary>
        public class ClassificacaoContabil : DataTransfer.DTO.DTOBase
        {
            string referencia;
            public string Referencia
            {
                get { return referencia; }
                set { if (String.Equals(this.referencia, value, StringComparison.Ordinal)) return; referencia = value;  OnPropertyChanged(hi.Referencia); }
            }
            int idConta;
            public int IdConta
            {
                get { return idConta; }
                set { if (this.idConta == value) return; idConta = value;  OnPropertyChanged(hi.IdConta); }
            }
            int codigoReduzidoDaConta;
            public int CodigoReduzidoDaConta
            {
                get { return codigoReduzidoDaConta; }
                set { if (this.codigoReduzidoDaConta == value) return; codigoReduzidoDaConta = value;  OnPropertyChanged(hi.CodigoReduzidoDaConta); }
            }
            string nomeDaConta;
            public string NomeDaConta
            {
                get { return nomeDaConta; }
                set { if (String.Equals(this.nomeDaConta, value, StringComparison.Ordinal)) return; nomeDaConta = value;  OnPropertyChanged(hi.NomeDaConta); }
            }
            bool exigeUnidadeDeNegocio;
            public bool ExigeUnidadeDeNegocio
            {
                get { return exigeUnidadeDeNegocio; }
                set { if (this.exigeUnidadeDeNegocio == value) return; exigeUnidadeDeNegocio = value;  OnPropertyChanged(hi.ExigeUnidadeDeNegocio); }
            }
            bool exigeCentroDeCustos;
            public bool ExigeCentroDeCustos
            {
                get { return exigeCentroDeCustos; }
                set { if (this.exigeCentroDeCustos == value) return; exigeCentroDeCustos = value;  OnPropertyChanged(hi.ExigeCentroDeCustos); }
            }
            int? idUnidadeDeNegocio;
            public int? IdUnidadeDeNegocio
            {
                get { return idUnidadeDeNegocio; }
                set { if (Nullable.Equals(this.idUnidadeDeNegocio, value)) return; idUnidadeDeNegocio = value;  OnPropertyChanged(hi.IdUnidadeDeNegocio); }
            }
            string nomeDaUnidadeDeNegocio;
            public string NomeDaUnidadeDeNegocio
            {
                get { return nomeDaUnidadeDeNegocio; }
                set { if (String.Equals(this.nomeDaUnidadeDeNegocio, value, StringComparison.Ordinal)) return; nomeDaUnidadeDeNegocio = value;  OnPropertyChanged(hi.NomeDaUnidadeDeNegocio); }
            }
            int? idCentroDeCusto;
            public int? IdCentroDeCusto
            {
                get { return idCentroDeCusto; }
                set { if (Nullable.Equals(this.idCentroDeCusto, value)) return; idCentroDeCusto = value;  OnPropertyChanged(hi.IdCentroDeCusto); }
            }
            string nomeDoCentroDeCusto;
            public string NomeDoCentroDeCusto
            {
                get { return nomeDoCentroDeCusto; }
                set { if (String.Equals(this.nomeDoCentroDeCusto, value, StringComparison.Ordinal)) return; nomeDoCentroDeCusto = value;  OnPropertyChanged(hi.NomeDoCentroDeCusto); }
            }
            /// <summary>
            /// A missing, unknown or non-analytic account throws at once; the unit and cost-center
            /// checks after that collect every message and throw once at the end.
            /// </summary>
            public void Valida(IEnumerable<ContaContabilDTO> contasContabeis)
            {
                var erros = new StringBuilder();
                if (this.IdConta == 0)
                    throw new Exception("Conta para " + this.Referencia + " não informada!");

                // contasContabeis is enumerated several times, so it should be a materialized
                // collection.
                var conta = contasContabeis.Where(c => c.Id == this.IdConta).FirstOrDefault();
                if (conta == null)
                    throw new Exception("A conta informada para " + this.Referencia + " não consta no cadastro!");

                // An account counts as analytic only at the deepest grade present in the whole
                // list, e.g. grades 1 to 4 with this account at 3 is rejected.
                var maximo = contasContabeis.Select(c => c.Grau).Max();
                if (conta.Grau < maximo)
                    throw new Exception("A conta informada para " + this.Referencia + " não é analítica!");

                // unidade de negocio
                if (conta.ExigeUnidadeDeNegocios && !conta.ExigeCentroDeCustos)
                {
                    if (!this.IdUnidadeDeNegocio.HasValue || this.IdUnidadeDeNegocio.Value == 0)
                        erros.AppendLine("Unidade de negócio para " + this.Referencia + " não informada!");
                }
                // Only an id above zero is flagged as unnecessary; null or zero passes.
                if (!conta.ExigeUnidadeDeNegocios)
                    if (this.IdUnidadeDeNegocio.HasValue)
                        if (this.IdUnidadeDeNegocio.Value > 0)
                            erros.AppendLine("Unidade de negócio desnecessária para " + this.Referencia + "!");

                // centro de custo
                if (conta.ExigeCentroDeCustos)
                {
                    // A zero id counts the same as none.
                    if (!this.IdCentroDeCusto.HasValue || this.IdCentroDeCusto.Value == 0)
                        erros.AppendLine("Centro de custos para " + this.Referencia + " não informado!");
                }
                if (!conta.ExigeCentroDeCustos)
                    if (this.IdCentroDeCusto.HasValue)
                        if (this.IdCentroDeCusto.Value > 0)
                            erros.AppendLine("Centro de custos desnecessário para " + this.Referencia + "!");

                // All collected messages are thrown together, one per line, so the caller sees
                // every problem at once.
                if (erros.Length > 0)
                    throw new Exception(erros.ToString());
            }
        }
        /// <summary>
        /// Payee to be notified; equality and hash use IdFornecedor only, so two entries for the
        /// same supplier with different emails count as equal in sets and lookups.
        /// </summary>
        public class Favorecido : DataTransfer.DTO.DTOBase
        {
            public override bool Equals(object obj)
            {
                var outro = obj as Favorecido;
                return outro != null && outro.IdFornecedor == this.IdFornecedor;
            }
            public override int GetHashCode()
            {
                return this.IdFornecedor.GetHashCode();
            }

            int idFornecedor;
            public int IdFornecedor
            {
                get { return idFornecedor; }
                set { if (this.idFornecedor == value) return; idFornecedor = value; OnPropertyChanged(hi.IdFornecedor); }
            }
            string nome;
            public string Nome
            {
                get { return nome; }
                set { if (String.Equals(this.nome, value, StringComparison.Ordinal)) return; nome = value;  OnPropertyChanged(hi.Nome); }
            }
            string emailOriginal;
            public string EmailOriginal
            {
                get { return emailOriginal; }
                set { if (String.Equals(this.emailOriginal, value, StringComparison.Ordinal)) return; emailOriginal = value;  OnPropertyChanged(hi.EmailOriginal); }
            }
            string email;
            public string Email
            {
                get { return email; }
                set { if (String.Equals(this.email, value, StringComparison.Ordinal)) return; email = value;  OnPropertyChanged(hi.Email); }
            }

            public void Valida()
            {
                var erros = new StringBuilder();
                // Only the first failing check is reported: missing, then over 255 characters,
                // then rejected by the email validator.
                if (String.IsNullOrEmpty(this.Email))
                    erros.AppendLine("Email do favorecido " + this.Nome + " não informado!");
                else if (this.Email.Length > 255)
                    erros.AppendLine("Email do favorecido " + this.Nome + " maior que 255 caracteres!");
                else if (!Infra.Service.ValidadorDeEmail.Valida(this.Email))
                    erros.AppendLine("Email do favorecido " + this.Nome + " inválido!");

                // Throws with the message instead of returning a result, so callers must catch to
                // learn the email is not valid.
                if (erros.Length > 0)
                    throw new Exception(erros.ToString());
            }
        }
        #endregion
    }
}
