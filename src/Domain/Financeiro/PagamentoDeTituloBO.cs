using Constants;
using Domain.interfaces;
using System;
using Infra;
using System.Collections.Generic;
using hi = Constants.HumanInterfaces.PagamentoDeTitulo;

namespace Domain.Financeiro
{
    public class PagamentoDeTituloBO : BasicBO
    {
        private ClienteFornecedorBO fornecedor;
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
                PagamentoDeTituloBO titulo = this;
                if (titulo.idContaAPagar == value)
                    return;
                titulo.idContaAPagar = value;
                titulo.OnPropertyChanged(hi.IdContaAPagar);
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
                PagamentoDeTituloBO titulo = this;
                if (DateTime.Equals(titulo.dataPagamento, value))
                    return;
                titulo.dataPagamento = value;
                titulo.OnPropertyChanged(hi.DataPagamento);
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idContaCorrente, value))
                    return;
                titulo.idContaCorrente = value;
                titulo.OnPropertyChanged(hi.IdContaCorrente);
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
                PagamentoDeTituloBO titulo = this;
                if (string.Equals(titulo.formaPagamento, value, StringComparison.Ordinal))
                    return;
                titulo.formaPagamento = value;
                titulo.OnPropertyChanged(hi.FormaPagamento);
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
                PagamentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroDocumento, value, StringComparison.Ordinal))
                    return;
                titulo.numeroDocumento = value;
                titulo.OnPropertyChanged(hi.NumeroDocumento);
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
                PagamentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroCheque, value, StringComparison.Ordinal))
                    return;
                titulo.numeroCheque = value;
                titulo.OnPropertyChanged(hi.NumeroCheque);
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
                PagamentoDeTituloBO titulo = this;
                if (string.Equals(titulo.numeroComprovante, value, StringComparison.Ordinal))
                    return;
                titulo.numeroComprovante = value;
                titulo.OnPropertyChanged(hi.NumeroComprovante);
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idMovimentacaoFinanceira, value))
                    return;
                titulo.idMovimentacaoFinanceira = value;
                titulo.OnPropertyChanged(hi.IdMovimentacaoFinanceira);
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
                PagamentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idAdiantamento, value))
                    return;
                titulo.idAdiantamento = value;
                titulo.OnPropertyChanged(hi.IdAdiantamento);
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
                PagamentoDeTituloBO titulo = this;
                if (titulo.idFornecedor == value)
                    return;
                titulo.idFornecedor = value;
                titulo.fornecedor = null;
                titulo.OnPropertyChanged(hi.Fornecedor);
                titulo.OnPropertyChanged(hi.IdFornecedor);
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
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
                PagamentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorDosDescontos, value))
                    return;
                titulo.valorDosDescontos = value;
                titulo.OnPropertyChanged(hi.ValorDosDescontos);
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
                PagamentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorPago, value))
                    return;
                titulo.valorPago = value;
                titulo.OnPropertyChanged(hi.ValorPago);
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
                PagamentoDeTituloBO titulo = this;
                if (decimal.Equals(titulo.valorBaixaProvisaoJuros, value))
                    return;
                titulo.valorBaixaProvisaoJuros = value;
                titulo.OnPropertyChanged(hi.ValorBaixaProvisaoJuros);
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
                PagamentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idNotificacao, value))
                    return;
                titulo.idNotificacao = value;
                titulo.OnPropertyChanged(hi.IdNotificacao);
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
                PagamentoDeTituloBO titulo = this;
                if (Nullable.Equals(titulo.idContratoDeFinanciamento, value))
                    return;
                titulo.idContratoDeFinanciamento = value;
                titulo.OnPropertyChanged(hi.IdContratoDeFinanciamento);
            }
        }

        public List<int> NumerosDosDocumentosDeOrigem
        {
            get
            {
                if (this.numerosDosDocumentosDeOrigem != null)
                    return this.numerosDosDocumentosDeOrigem;
                if (this.repositorio == null)
                    return new List<int>();
                return this.numerosDosDocumentosDeOrigem = this.repositorio.PagamentosDeTitulos.ListaNumerosDosDocumentosDeOrigem(this.Id);
            }
        }

        public ClienteFornecedorBO Fornecedor
        {
            get
            {
                if (this.fornecedor != null)
                    return this.fornecedor;
                this.fornecedor = this.repositorio.ClientesFornecedores.Consulta(this.IdFornecedor);
                if (this.fornecedor == null)
                    throw new Exception("Fornecedor não encontrado!");
                this.fornecedor.Repositorio = this.repositorio;
                return this.fornecedor;
            }
        }

        public PagamentoDeTituloBO()
        {

        }

        public PagamentoDeTituloBO(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }

        public void Salva(bool submitChanges)
        {
            this.repositorio.PagamentosDeTitulos.SalvaPagamento(this);
            if (!submitChanges)
                return;
            this.repositorio.SubmitChanges();
        }
    }
}
