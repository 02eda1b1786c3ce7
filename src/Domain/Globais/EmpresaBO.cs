/*
 * Company with trade name, legal name, legal-entity flag, tax number and head-office address.
 */
using System.Collections.Generic;

namespace Domain.Globais
{
    public class EmpresaBO : BasicBO
    {
        public string Nome { get; set; }
        public string RazaoSocial { get; set; }
        public bool IsJuridica { get; set; }
        public string CnpjCpf { get; set; }
        public EnderecoBO EnderecoDaSede { get; set; }
    }
}
