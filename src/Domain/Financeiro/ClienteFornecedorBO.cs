/*
 * Client or supplier record: name, a legal-entity flag, tax number, street address parts,
 * municipality and the current accounts linked to it.
 */
using System.Collections.Generic;
using Domain.Globais;

namespace Domain.Financeiro
{
    public class ClienteFornecedorBO : BasicBO
    {
        public string Nome { get; set; }
        public bool Juridica { get; set; }
        public string CnpjCpf { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public MunicipioBO Municipio { get; set; }
        public List<ContaCorrenteBO> ContasCorrentes { get; set; }
    }
}
