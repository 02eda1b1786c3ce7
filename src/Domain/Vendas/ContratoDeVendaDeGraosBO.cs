/*
 * Grain sale contract: number, origin and destination weighing flags, a price-to-be-fixed flag,
 * negotiated volume, gross total and price per kg.
 */
using System;
using System.Collections.Generic;

namespace Domain.Vendas
{
    public class ContratoDeVendaDeGraosBO : BasicBO
    {
        public string Numero { get; set; }
        public bool IsPesoEClassificacaoNaOrigem { get; set; }
        public bool IsPesoEClassificacaoNoDestino { get; set; }
        public bool IsPrecoAFixar { get; set; }
        public int VolumeNegociado { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal PrecoPorKg { get; set; }
        public List<Parcela> Parcelas { get; set; }

        /// <summary>
        /// Parcela is a dated quantity in the contract's schedule. It does not derive from BasicBO,
        /// so it has no members beyond these two.
        /// </summary>
        public class Parcela
        {
            public DateTime Data { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
