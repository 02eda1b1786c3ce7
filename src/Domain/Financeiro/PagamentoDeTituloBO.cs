/*
 * Represents one payment of a payable title as an object that reports its own changes. Each setter
 * stores a value only when it differs from the current one, then raises OnPropertyChanged with a
 * key from the hi constants, so listeners hear only real changes. The supplier and the list of
 * origin document numbers are read lazily through the repository held by BasicBO and cached in
 * fields. Changing IdFornecedor drops the cached supplier. Salva hands the object to the
 * repository's payment store and commits only when asked, so a caller can save several objects
 * before one commit.
 */
using Constants;
using Domain.interfaces;
using System;
using Infra;
using System.Collections.Generic;
using hi = Constants.HumanInterfaces.PagamentoDeTitulo;

namespace Domain.Financeiro
{
    /// <summary>
    /// Inherits repositorio, Id and OnPropertyChanged from BasicBO. Every read that reaches the
    /// repository depends on repositorio having been set, normally through the constructor that
    /// takes it.
    /// </summary>
    public class PagamentoDeTituloBO : BasicBO
    {
        /// <summary>
        /// Cache for the Fornecedor getter; null means not loaded yet. The IdFornecedor setter
        /// resets it to null so the next read fetches the new supplier.
        /// </summary>
        private ClienteFornecedorBO fornecedor;
        /// <summary>
        /// Cache for NumerosDosDocumentosDeOrigem, filled once from the repository using this
        /// object's Id and kept for the life of the object.
        /// </summary>
        private List<int> numerosDosDocumentosDeOrigem;
        private int idContaAPagar;
        private DateTime dataPagamento;
        private DateTime dataVencimento;
        private int? idContaCorrente;
        private string formaPagamento;
        private string numeroDocumento;
        private string numeroCheque;
        private string numeroComprovante;
        private string numeroParcela;
        private int? idMovimentacaoFinanceira;
        private int? idAdiantamento;
        private int idFornecedor;
        private decimal valorPrincipal;
        private decimal valorDosJuros;
        private decimal valorDaMulta;
        private decimal valorDeOutrosAcrescimos;
        private decimal valorDaVariacaoCambial;
        private decimal valorDosDescontos;
        private decimal valorPago;
        private decimal valorBaixaProvisaoJuros;
        private int? idNotificacao;
        private int? idContratoDeFinanciamento;


        public int IdContaAPagar
        {
            get
            {
                return this.idContaAPagar;
            }
            set
            {
                // Assigning the same id again changes nothing and raises no event, so bindings are
                // not refreshed needlessly.
                if (this.idContaAPagar == value)
                    return;
                this.idContaAPagar = value;
                OnPropertyChanged(hi.IdContaAPagar);
            }
        }

        public DateTime DataPagamento
        {
            get
            {
                return this.dataPagamento;
            }

            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind counts
                // as equal and raises no event.
                if (DateTime.Equals(this.dataPagamento, value))
                    return;
                this.dataPagamento = value;
                OnPropertyChanged(hi.DataPagamento);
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
                // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                // clearing an id from 0 to null does notify.
                if (Nullable.Equals(this.idContaCorrente, value))
                    return;
                this.idContaCorrente = value;
                OnPropertyChanged(hi.IdContaCorrente);
            }
        }

        public string FormaPagamento
        {
            get
            {
                return this.formaPagamento;
            }

            set
            {
                // The ordinal comparison is case-sensitive: changing "abc" to "ABC" notifies,
                // while null to null does not.
                if (string.Equals(this.formaPagamento, value, StringComparison.Ordinal))
                    return;
                this.formaPagamento = value;
                OnPropertyChanged(hi.FormaPagamento);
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
                if (string.Equals(this.numeroDocumento, value, StringComparison.Ordinal))
                    return;
                this.numeroDocumento = value;
                OnPropertyChanged(hi.NumeroDocumento);
            }
        }

        public string NumeroCheque
        {
            get
            {
                return this.numeroCheque;
            }

            set
            {
                if (string.Equals(this.numeroCheque, value, StringComparison.Ordinal))
                    return;
                this.numeroCheque = value;
                OnPropertyChanged(hi.NumeroCheque);
            }
        }

        public string NumeroComprovante
        {
            get
            {
                return this.numeroComprovante;
            }

            set
            {
                if (string.Equals(this.numeroComprovante, value, StringComparison.Ordinal))
                    return;
                this.numeroComprovante = value;
                OnPropertyChanged(hi.NumeroComprovante);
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

        public int? IdAdiantamento
        {
            get
            {
                return this.idAdiantamento;
            }

            set
            {
                if (Nullable.Equals(this.idAdiantamento, value))
                    return;
                this.idAdiantamento = value;
                OnPropertyChanged(hi.IdAdiantamento);
            }
        }

        public int IdFornecedor
        {
            get
            {
                return this.idFornecedor;
            }

            set
            {
                if (this.idFornecedor == value)
                    return;
                this.idFornecedor = value;
                // A new supplier id invalidates the cached supplier object. Both the Fornecedor
                // and IdFornecedor keys are raised so listeners bound to either one refresh.
                this.fornecedor = null;
                OnPropertyChanged(hi.Fornecedor);
                OnPropertyChanged(hi.IdFornecedor);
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
                // decimal.Equals compares numeric value, so 10.0m and 10.00m are equal and a
                // change of scale alone raises no event.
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

        public decimal ValorPago
        {
            get
            {
                return this.valorPago;
            }

            set
            {
                if (decimal.Equals(this.valorPago, value))
                    return;
                this.valorPago = value;
                OnPropertyChanged(hi.ValorPago);
            }
        }

        public decimal ValorBaixaProvisaoJuros
        {
            get
            {
                return this.valorBaixaProvisaoJuros;
            }

            set
            {
                if (decimal.Equals(this.valorBaixaProvisaoJuros, value))
                    return;
                this.valorBaixaProvisaoJuros = value;
                OnPropertyChanged(hi.ValorBaixaProvisaoJuros);
            }
        }

        public int? IdNotificacao
        {
            get
            {
                return this.idNotificacao;
            }
            set
            {
                if (Nullable.Equals(this.idNotificacao, value))
                    return;
                this.idNotificacao = value;
                OnPropertyChanged(hi.IdNotificacao);
            }
        }

        public int? IdContratoDeFinanciamento
        {
            get
            {
                return this.idContratoDeFinanciamento;
            }

            set
            {
                if (Nullable.Equals(this.idContratoDeFinanciamento, value))
                    return;
                this.idContratoDeFinanciamento = value;
                OnPropertyChanged(hi.IdContratoDeFinanciamento);
            }
        }

        public List<int> NumerosDosDocumentosDeOrigem
        {
            get
            {
                if (this.numerosDosDocumentosDeOrigem != null)
                    return this.numerosDosDocumentosDeOrigem;
                // Without a repository a new empty list is returned and not cached, so the real
                // list can still load once a repository is present. Items added to that temporary
                // list are not kept.
                if (this.repositorio == null)
                    return new List<int>();
                // The assignment inside the return both caches and returns the repository result
                // for this payment's Id.
                return this.numerosDosDocumentosDeOrigem = this.repositorio.PagamentosDeTitulos.ListaNumerosDosDocumentosDeOrigem(this.Id);
            }
        }

        public ClienteFornecedorBO Fornecedor
        {
            get
            {
                // Once loaded, the supplier is served from the cache without another repository
                // call.
                if (this.fornecedor != null)
                    return this.fornecedor;
                // There is no null check on repositorio here, unlike NumerosDosDocumentosDeOrigem,
                // so the object must already hold a repository.
                this.fornecedor = this.repositorio.ClientesFornecedores.Consulta(this.IdFornecedor);
                // A missing supplier raises an exception instead of returning null. Because
                // nothing is cached, each later read retries the lookup.
                if (this.fornecedor == null)
                    throw new Exception("Fornecedor não encontrado!");
                // Gives the loaded supplier this object's repository so that its own
                // repository-backed reads work.
                this.fornecedor.Repositorio = this.repositorio;
                return this.fornecedor;
            }
        }

        /// <summary>
        /// Leaves repositorio null. NumerosDosDocumentosDeOrigem then yields an empty list, while
        /// Fornecedor and Salva need a repository supplied some other way.
        /// </summary>
        public PagamentoDeTituloBO()
        {

        }

        public PagamentoDeTituloBO(IRepositorio repositorio)
        {
            // Stored in the BasicBO field that every lazy getter and Salva read.
            this.repositorio = repositorio;
        }

        public void Salva(bool submitChanges)
        {
            // The payment is always handed to the repository, whatever the flag.
            this.repositorio.PagamentosDeTitulos.SalvaPagamento(this);
            // With submitChanges false, SubmitChanges is skipped and the commit is left to the
            // caller, letting several saves share one commit.
            if (!submitChanges)
                return;
            this.repositorio.SubmitChanges();
        }
    }
}
