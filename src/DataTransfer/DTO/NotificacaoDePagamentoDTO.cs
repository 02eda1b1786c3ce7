/*
 * Payment notification reference holding its id and the supplier id.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotificacaoDePagamentoDTO
    {
        public int Id { get; set; }
        public int IdFornecedor { get; set; }
    }
}
