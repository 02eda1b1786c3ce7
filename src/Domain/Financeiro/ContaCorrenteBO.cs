/*
 * Bank current account whose agency code and account number are stored with the check digit as the
 * last character; the computed properties split each into its base and digit.
 */
using System.Collections.Generic;
using Domain.Globais;
using Infra.TypeExtension;

namespace Domain.Financeiro
{
    public class ContaCorrenteBO : BasicBO
    {
        public BancoBO Banco { get; set; }
        public EmpresaBO Empresa { get; set; }
        public string CodigoDoConvenioDePagamentos { get; set; }
        public string CodigoAgencia { get; set; }
        public string Numero { get; set; }
        public int NumeroDoArquivoDePagamentos { get; set; }
        /// <summary>
        /// For example, "1234-5" becomes "1234-", and ToInt keeps only the digits, giving 1234. A
        /// null code gives 0.
        /// </summary>
        public int CodigoAgenciaSemDigitoVerificador => CodigoAgencia.RemoveRight(1).ToInt();
        /// <summary>
        /// For "1234-5" this gives "5"; a null code gives null.
        /// </summary>
        public string DigitoVerificadorDaAgencia => CodigoAgencia.Right(1);
        /// <summary>
        /// For "12345-6" this gives 12345; for a code with one character or none it gives 0.
        /// </summary>
        public long NumeroContaSemDigitoVerificador => Numero.RemoveRight(1).ToLong();
        public string DigitoVerificadorDaConta => Numero.Right(1);
        // DV da agência/conta do CNAB 240: só alguns bancos o usam; vem do cadastro da conta.
        public string DigitoVerificadorDaAgenciaConta { get; set; }
    }
}
