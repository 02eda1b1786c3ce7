/*
 * Accounting entry that owns debit and credit partidas. AdicionaPartida links each partida to the
 * entry's Id and repository and subscribes it to the entry's change events; RemovePartida undoes
 * this. ConsolidaPartidas merges partidas sharing account, cost centre, business unit and side.
 * Valida reports missing partidas, missing accounts and unbalanced totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Domain.ContabilidadeGerencial
{
    public class LancamentoContabilBO : BasicBO
    {
        public DateTime? DataReferencia { get; set; }
        public string Historico { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdEmpresa { get; set; }
        public int IdOrigem { get; set; }
        public string NumeroDocumento { get; set; }
        public string Origem { get; set; }
        public decimal? Valor { get; set; }
        public decimal QuantidadeTotal { get; set; }
        public List<Partida> Partidas { get; } = new List<Partida>();

        /// <summary>
        /// Builds a new list on each read; a partida whose ValorDebito is 0 rather than null still
        /// counts as a debit.
        /// </summary>
        public List<Partida> Debitos => Partidas.Where(p => p.ValorDebito.HasValue).ToList();

        public void AdicionaPartida(Partida partida)
        {
            // Copies the current Id and repository at once; the subscription keeps them in step
            // when the entry later raises Id or Repositorio. Adding the same partida twice lists
            // and subscribes it twice.
            partida.IdLancamento = Id;
            partida.Repositorio = repositorio;
            PropertyChanged += partida.LancamentoChanged;
            Partidas.Add(partida);
        }

        /// <summary>
        /// Unsubscribes first so a dropped partida stops following the entry's Id and repository.
        /// </summary>
        private void RemovePartida(Partida partida)
        {
            PropertyChanged -= partida.LancamentoChanged;
            Partidas.Remove(partida);
        }

        public void ConsolidaPartidas()
        {
            // The key includes whether ValorDebito has a value, so a debit and a credit on one
            // account stay apart, and null ids group together. ToList runs the grouping before any
            // removal from Partidas.
            var grupos = Partidas.GroupBy(p => new { p.IdContaContabil, p.IdCentroDeCustos, p.IdUnidadeDeNegocios, Debito = p.ValorDebito.HasValue })
                                 .Where(g => g.Count() > 1)
                                 .ToList();
            foreach (var grupo in grupos)
            {
                // The first partida absorbs the rest, e.g. debits of 100 and 50 with quantities 2
                // and 3 become one debit of 150 with quantity 5.
                var consolidada = grupo.First();
                foreach (var partida in grupo.Skip(1))
                {
                    consolidada.Quantidade += partida.Quantidade;
                    consolidada.ValorDebito = Soma(consolidada.ValorDebito, partida.ValorDebito);
                    consolidada.ValorCredito = Soma(consolidada.ValorCredito, partida.ValorCredito);
                    RemovePartida(partida);
                }
            }
        }

        /// <summary>
        /// Null only when both sides are null: Soma(100, null) is 100 and Soma(null, null) is null,
        /// so a merged credit keeps a null ValorDebito and stays out of Debitos.
        /// </summary>
        private static decimal? Soma(decimal? a, decimal? b)
        {
            return a.HasValue || b.HasValue ? a.GetValueOrDefault() + b.GetValueOrDefault() : (decimal?)null;
        }

        /// <summary>
        /// Gathers every failed check into one thrown Exception. Null values count as zero, so an
        /// empty entry reports only the missing partidas.
        /// </summary>
        public void Valida()
        {
            var erros = new StringBuilder();

            if (!Partidas.Any())
                erros.AppendLine("Lançamento sem partidas!");
            if (Partidas.Any(p => p.IdContaContabil == 0))
                erros.AppendLine("Partida sem conta contábil!");

            var totalDosDebitos = Partidas.Sum(p => p.ValorDebito.GetValueOrDefault());
            var totalDosCreditos = Partidas.Sum(p => p.ValorCredito.GetValueOrDefault());
            if (totalDosDebitos != totalDosCreditos)
                erros.AppendLine($"Total dos débitos ({totalDosDebitos:#,##0.00}) diferente do total dos créditos ({totalDosCreditos:#,##0.00})!");

            if (erros.Length > 0)
                throw new Exception(erros.ToString());
        }

        public class Partida : BasicBO
        {
            private int idLancamento;
            public int IdLancamento
            {
                get { return idLancamento; }
                set
                {
                    // Raises the notification only on a real change.
                    if (idLancamento == value) return;
                    idLancamento = value;
                    OnPropertyChanged(nameof(IdLancamento));
                }
            }
            public string Historico { get; set; }
            public int IdContaContabil { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdUnidadeDeNegocios { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public int? IdImovelRural { get; set; }
            public decimal Quantidade { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorCredito { get; set; }

            /// <summary>
            /// Reacts only to "Id" and "Repositorio" and expects sender to be a
            /// LancamentoContabilBO.
            /// </summary>
            public void LancamentoChanged(object sender, PropertyChangedEventArgs e)
            {
                switch (e.PropertyName)
                {
                    case "Id":
                        IdLancamento = (sender as LancamentoContabilBO).Id;
                        break;
                    case "Repositorio":
                        repositorio = (sender as LancamentoContabilBO).Repositorio;
                        break;
                }
            }
        }
    }
}
