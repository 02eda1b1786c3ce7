/*
 * Stock balance of one item: quantity, value and average cost, stored as given with no calculation
 * here.
 */
using System.Collections.Generic;

namespace Domain.Estoques
{
    public class SaldoDeEstoqueBO : BasicBO
    {
        public int IdItem { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
    }
}
