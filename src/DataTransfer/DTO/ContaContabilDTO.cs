/*
 * Accounting account: id, level, and whether entries need a business unit or cost center.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ContaContabilDTO
    {
        public int Id { get; set; }
        public int Grau { get; set; }
        public bool ExigeUnidadeDeNegocios { get; set; }
        public bool ExigeCentroDeCustos { get; set; }
    }
}
