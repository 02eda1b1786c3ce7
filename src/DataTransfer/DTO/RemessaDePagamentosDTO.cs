/*
 * Models a payment remittance file as nested records: a file header, two kinds of batches and a
 * file trailer. A deposit batch holds account credits, each payment split into a segment A (bank,
 * account, date, amount) and a segment B (payee registration, address, document values); a title
 * batch holds bill payments, one record each with barcode and amounts. Every batch is a header,
 * its detail records and a trailer with a record count and total. The classes only carry values;
 * the numeric and letter codes their fields take are named in Constants.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RemessaDePagamentosDTO
    {
        /// <summary>
        /// File header; each CabecalhoDeLote repeats its company and account fields and adds
        /// operation, payment form, purpose and address.
        /// </summary>
        public CabecalhoDeArquivo Cabecalho { get; set; }
        /// <summary>
        /// A batch header has one FormaDePagamento, such as 1 (same-bank credit) or 41 (TED) for
        /// deposits and 30 or 31 for titles in TiposDeFormaDePagamento.
        /// </summary>
        public List<LoteDeDepositos> LotesDeDepositos { get; set; }
        public List<LoteDeTitulos> LotesDeTitulos { get; set; }
        public RodapeDeArquivo Rodape { get; set; }

        public class CabecalhoDeArquivo
        {
            public int CodigoDoBanco { get; set; }
            public int VersaoDoLayout { get; set; }
            /// <summary>
            /// 1 for CPF, 2 for CNPJ in TiposDeInscricao; the registration number itself is the
            /// string beside it.
            /// </summary>
            public int TipoDeInscricaoDaEmpresa { get; set; }
            public string InscricaoDaEmpresa { get; set; }
            public string CodigoDoConvenio { get; set; }
            public int CodigoDaAgencia { get; set; }
            public string DigitoVerificadorDaAgencia { get; set; }
            /// <summary>
            /// The account number is a long while its check digits are strings.
            /// </summary>
            public long NumeroDaContaCorrente { get; set; }
            public string DigitoVerificadorDaConta { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoBanco { get; set; }
            /// <summary>
            /// TiposDeArquivoRemessaRetorno.Remessa is 1.
            /// </summary>
            public int CodigoRemessaRetorno { get; set; }
            public DateTime DataEHoraDaGeracao { get; set; }
            public int NumeroDoArquivo { get; set; }
            public int DensidadeDeGravacao { get; set; }
        }

        /// <summary>
        /// TiposDeLote.RodapeDeArquivo gives 9999 for CodigoDoLote and
        /// TiposDeRegistro.RegistroTrailler gives 5 for TipoDeRegistro.
        /// </summary>
        public class RodapeDeArquivo
        {
            public int CodigoDoBanco { get; set; }
            public int CodigoDoLote { get; set; }
            public int TipoDeRegistro { get; set; }
            public int QuantidadeDeLotes { get; set; }
            /// <summary>
            /// These counts are plain values; nothing here derives them from the lists, so whoever
            /// fills the DTO keeps them consistent with the batches.
            /// </summary>
            public int QuantidadeDeRegistros { get; set; }
            public int QuantidadeDeContasParaConciliacao { get; set; }
        }

        public class LoteDeDepositos
        {
            public CabecalhoDeLote Cabecalho { get; set; }
            public List<Deposito> Depositos { get; set; }
            public RodapeDeLote Rodape { get; set; }

            public class CabecalhoDeLote
            {
                public int CodigoDoBanco { get; set; }
                public int CodigoDoLote { get; set; }
                /// <summary>
                /// TiposDeRegistro.RegistroHeader is 1, against 3 for detail records and 5 for
                /// batch trailers.
                /// </summary>
                public int TipoDeRegistro { get; set; }
                /// <summary>
                /// A string code; TiposDeOperacao.Credito is "C".
                /// </summary>
                public string TipoDeOperacao { get; set; }
                /// <summary>
                /// TiposDePagamento.Pagamento is 20.
                /// </summary>
                public int TipoDePagamento { get; set; }
                public int FormaDePagamento { get; set; }
                public int VersaoDoLayout { get; set; }
                public int TipoDeInscricaoDaEmpresa { get; set; }
                public string InscricaoDaEmpresa { get; set; }
                public string CodigoDoConvenio { get; set; }
                public int CodigoDaAgencia { get; set; }
                public string DigitoVerificadorDaAgencia { get; set; }
                public long NumeroDaContaCorrente { get; set; }
                public string DigitoVerificadorDaConta { get; set; }
                /// <summary>
                /// A third check digit, over agency and account together, kept apart from the two
                /// digits above.
                /// </summary>
                public string DigitoVerificadorDaAgenciaConta { get; set; }
                public string NomeDaEmpresa { get; set; }
                public string FinalidadeDoLote { get; set; }
                public string Historico { get; set; }
                public string EnderecoDaEmpresa { get; set; }
                public int NumeroDoLocal { get; set; }
                public string ComplementoDoEndereco { get; set; }
                public string NomeDaCidade { get; set; }
                public int Cep { get; set; }
                public string SiglaDoEstado { get; set; }
            }

            /// <summary>
            /// One deposit is two detail records, each with its own NumeroDoRegistro and Segmento
            /// letter, "A" or "B" in TiposDeSegmento.
            /// </summary>
            public class Deposito
            {
                public DepositoSegmentoA SegmentoA { get; set; }
                public DepositoSegmentoB SegmentoB { get; set; }
            }

            public class DepositoSegmentoA
            {
                public int CodigoDoBanco { get; set; }
                public int CodigoDoLote { get; set; }
                public int TipoDeRegistro { get; set; }
                public int NumeroDoRegistro { get; set; }
                public string Segmento { get; set; }
                /// <summary>
                /// TiposDeMovimento and TiposDeInstrucao both define INCLUSAO as 0.
                /// </summary>
                public int TipoDeMovimento { get; set; }
                public int CodigoDaInstrucao { get; set; }
                public int CodigoDaCamaraCentralizadora { get; set; }
                public int CodigoDoBancoFavorecido { get; set; }
                public int CodigoDaAgenciaFavorecida { get; set; }
                public string DigitoVerificadorDaAgenciaFavorecida { get; set; }
                public long NumeroDaContaFavorecida { get; set; }
                public string DigitoVerificadorDaContaFavorecida { get; set; }
                public string DigitoVerificadorDaAgenciaContaFavorecida { get; set; }
                public string NomeDoFavorecido { get; set; }
                public string NumeroDoDocumentoDoPagador { get; set; }
                public DateTime DataDePagamento { get; set; }
                /// <summary>
                /// A string here, whereas TituloEmCobranca.CodigoDaMoeda is an int;
                /// TiposDeMoeda.REAL is 9.
                /// </summary>
                public string TipoDeMoeda { get; set; }
                public decimal QuantidadeDeMoeda { get; set; }
                public decimal ValorDoPagamento { get; set; }
                /// <summary>
                /// TiposDeFinalidadeDoPagamento.CreditoConta is 10.
                /// </summary>
                public int CodigoDaFinalidade { get; set; }
                /// <summary>
                /// TiposDeAvisoAoFavorecido.SemAviso is 0; segment B carries its own field with
                /// this name.
                /// </summary>
                public int AvisoAoFavorecido { get; set; }
            }

            public class DepositoSegmentoB
            {
                public int CodigoDoBanco { get; set; }
                public int CodigoDoLote { get; set; }
                public int TipoDeRegistro { get; set; }
                public int NumeroDoRegistro { get; set; }
                public string Segmento { get; set; }
                public int TipoDeInscricaoDoFavorecido { get; set; }
                public string InscricaoDoFavorecido { get; set; }
                public string EnderecoDoFavorecido { get; set; }
                public int NumeroDoLocal { get; set; }
                public string ComplementoDoEndereco { get; set; }
                public string Bairro { get; set; }
                public string NomeDaCidade { get; set; }
                public int Cep { get; set; }
                public string SiglaDoEstado { get; set; }
                public DateTime DataDeVencimento { get; set; }
                /// <summary>
                /// Document-side values; the amount actually paid is ValorDoPagamento in segment A.
                /// </summary>
                public decimal ValorDoDocumento { get; set; }
                public decimal ValorDoAbatimento { get; set; }
                public decimal ValorDoDesconto { get; set; }
                public decimal ValorDaMora { get; set; }
                public decimal ValorDaMulta { get; set; }
                public string CodigoDoDocumentoDoFavorecido { get; set; }
                public int AvisoAoFavorecido { get; set; }
            }

            public class RodapeDeLote
            {
                public int CodigoDoBanco { get; set; }
                public int CodigoDoLote { get; set; }
                public int TipoDeRegistro { get; set; }
                public int QuantidadeDeRegistros { get; set; }
                /// <summary>
                /// Decimal sum of the batch's payments, filled in by the caller and not computed
                /// from Depositos.
                /// </summary>
                public decimal ValorDosPagamentos { get; set; }
            }
        }

        public class LoteDeTitulos
        {
            public CabecalhoDeLote Cabecalho { get; set; }
            public List<TituloEmCobranca> TitulosEmCobranca { get; set; }
            public RodapeDeLote Rodape { get; set; }

            /// <summary>
            /// Adds no members: the same fields as the deposit batch header under a distinct type.
            /// </summary>
            public class CabecalhoDeLote : LoteDeDepositos.CabecalhoDeLote { }

            /// <summary>
            /// One detail record per title, segment "J" in TiposDeSegmento, with barcode, due date,
            /// nominal value, discounts, additions and the amount paid.
            /// </summary>
            public class TituloEmCobranca
            {
                public int CodigoDoBanco { get; set; }
                public int CodigoDoLote { get; set; }
                public int TipoDeRegistro { get; set; }
                public int NumeroDoRegistro { get; set; }
                public string Segmento { get; set; }
                public int TipoDeMovimento { get; set; }
                public int CodigoDaInstrucao { get; set; }
                public string NomeDoFavorecido { get; set; }
                public DateTime DataDeVencimento { get; set; }
                public decimal ValorNominalDoTitulo { get; set; }
                public decimal ValorDosDescontos { get; set; }
                public decimal ValorDosAcrescimos { get; set; }
                public DateTime DataDePagamento { get; set; }
                public decimal ValorDoPagamento { get; set; }
                public string SeuNumero { get; set; }
                public string CodigoDeBarras { get; set; }
                public int CodigoDaMoeda { get; set; }
            }

            /// <summary>
            /// Same fields as the deposit batch trailer, as a separate type.
            /// </summary>
            public class RodapeDeLote : LoteDeDepositos.RodapeDeLote { }
        }
    }
}
