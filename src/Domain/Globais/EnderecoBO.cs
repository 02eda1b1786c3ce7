/*
 * Address with street, number, complement, postal code and municipality; unlike the BOs, it has no
 * Id or change notification.
 */
using System.Collections.Generic;

namespace Domain.Globais
{
    public class EnderecoBO
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public MunicipioBO Municipio { get; set; }
    }
}
