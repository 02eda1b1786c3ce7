/*
 * Debit note with its total value. It holds both the company and client ids and the EmpresaBO and
 * ClienteFornecedorBO objects for them.
 */
using System.Collections.Generic;
using Domain.Financeiro;
using Domain.Globais;

namespace Domain.Servicos
{
    public class NotaDeDebitoBO : BasicBO
    {
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public decimal ValorTotal { get; set; }
        public EmpresaBO Empresa { get; set; }
        public ClienteFornecedorBO Cliente { get; set; }
    }
}
