/*
 * Income-tax ledger entry made of debit and credit lines (Partida). Lines get the entry's
 * repository when they are added. AjustaCreditos and AjustaDebitos force one side to total a given
 * value by changing that side's last line. RemovePartidasZeradas drops empty lines.
 * ConsolidaPartidas merges lines that share account, rural property, client/supplier and side. The
 * OrigemChanged handlers copy ids from LancamentoContabilBO objects when those objects report new
 * ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

namespace Domain.IRPF
{
    public class LancamentoIRPFBO : BasicBO
    {
        /// <summary>
        /// Sets the repository through the Repositorio property. AdicionaPartida later passes the
        /// repositorio field to each line it adds.
        /// </summary>
        public LancamentoIRPFBO(IRepositorio repositorio)
        {
            Repositorio = repositorio;
        }

        public DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        public int IdEmpresa { get; set; }
        public int IdOrigem { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal Valor { get; set; }
        public List<Partida> Partidas { get; } = new List<Partida>();

        /// <summary>
        /// Expects the sender to be a LancamentoContabilBO. It ignores any property name other than
        /// Id.
        /// </summary>
        public void OrigemChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
                IdOrigem = (sender as LancamentoContabilBO).Id;
        }

        /// <summary>
        /// Does not check for duplicates, so adding the same line twice lists it twice.
        /// </summary>
        public void AdicionaPartida(Partida partida)
        {
            partida.Repositorio = repositorio;
            Partidas.Add(partida);
        }

        /// <summary>
        /// Credits 100 and 50 with valor 160 give a sum of 150, so the last credit becomes 50 + 10
        /// = 60. If no line has a credit, nothing changes. The last line can turn negative if valor
        /// is below the other credits.
        /// </summary>
        public void AjustaCreditos(decimal valor)
        {
            var ultimoCredito = Partidas.LastOrDefault(p => p.ValorCredito.HasValue);
            if (ultimoCredito != null)
                ultimoCredito.ValorCredito += valor - Partidas.Sum(p => p.ValorCredito.GetValueOrDefault());
        }

        /// <summary>
        /// Works like AjustaCreditos but on the debit side. Lines whose ValorDebito is null neither
        /// count in the sum nor receive the difference.
        /// </summary>
        public void AjustaDebitos(decimal valor)
        {
            var ultimoDebito = Partidas.LastOrDefault(p => p.ValorDebito.HasValue);
            if (ultimoDebito != null)
                ultimoDebito.ValorDebito += valor - Partidas.Sum(p => p.ValorDebito.GetValueOrDefault());
        }

        /// <summary>
        /// Null counts as zero here, so a line with both sides null or zero is removed.
        /// </summary>
        public void RemovePartidasZeradas()
        {
            Partidas.RemoveAll(p => p.ValorDebito.GetValueOrDefault() == 0 && p.ValorCredito.GetValueOrDefault() == 0);
        }

        /// <summary>
        /// ToList runs the deferred GroupBy before Partidas is changed; without it, Remove would
        /// alter the list while it is still being enumerated. A line is grouped as a debit whenever
        /// ValorDebito has a value. Two debit lines on the same account of 30 and 20 leave one line
        /// of 50.
        /// </summary>
        public void ConsolidaPartidas()
        {
            var grupos = Partidas.GroupBy(p => new { p.IdContaIRPF, p.IdImovelRural, p.IdClienteFornecedor, Debito = p.ValorDebito.HasValue })
                                 .Where(g => g.Count() > 1)
                                 .ToList();
            foreach (var grupo in grupos)
            {
                var consolidada = grupo.First();
                foreach (var partida in grupo.Skip(1))
                {
                    consolidada.ValorDebito = Soma(consolidada.ValorDebito, partida.ValorDebito);
                    consolidada.ValorCredito = Soma(consolidada.ValorCredito, partida.ValorCredito);
                    Partidas.Remove(partida);
                }
            }
        }

        /// <summary>
        /// Returns null only when both are null, so a side that was absent stays absent. Soma(null,
        /// 5) is 5 and Soma(null, null) is null.
        /// </summary>
        private static decimal? Soma(decimal? a, decimal? b)
        {
            return a.HasValue || b.HasValue ? a.GetValueOrDefault() + b.GetValueOrDefault() : (decimal?)null;
        }

        public class Partida : BasicBO
        {
            public string Historico { get; set; }
            public int IdClienteFornecedor { get; set; }
            public int IdContaIRPF { get; set; }
            public int? IdImovelRural { get; set; }
            public int IdLancamentoProvisao { get; set; }
            public int IdPartidaProvisao { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorCredito { get; set; }

            /// <summary>
            /// Expects a LancamentoContabilBO.Partida as the sender. A change to either Id or
            /// IdLancamento copies both values.
            /// </summary>
            public void OrigemChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName != "Id" && e.PropertyName != "IdLancamento")
                    return;
                var partidaDeOrigem = sender as LancamentoContabilBO.Partida;
                IdPartidaProvisao = partidaDeOrigem.Id;
                IdLancamentoProvisao = partidaDeOrigem.IdLancamento;
            }
        }
    }
}
