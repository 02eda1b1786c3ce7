/*
 * Holds a company id, a note type, a series, and three last-used integer counters for notes, RPS
 * and RPS batches. Every setter compares the incoming value with the stored one and returns early
 * when they are equal. Otherwise it stores the value and then calls OnPropertyChanged with the
 * matching Campo key, so assigning an unchanged value raises no notification.
 */
namespace Domain.Servicos
{
    public class ControleNotasFiscaisBO : BasicBO
    {
        private int idEmpresa;
        private string tipoDeNota;
        private string serie;
        private int numeroDaUltimaNota;
        private int numeroDoUltimoRPS;
        private int numeroDoUltimoLoteDeRPS;

        public int IdEmpresa
        {
            get { return idEmpresa; }
            set
            {
                // Integer equality means assigning the same id twice notifies only on the first
                // assignment.
                if (idEmpresa == value) return;
                this.idEmpresa = value;
                OnPropertyChanged(Campo.IdEmpresa);
            }
        }

        public string TipoDeNota
        {
            get { return tipoDeNota; }
            set
            {
                // The static string.Equals compares ordinally and accepts nulls: null to null
                // returns early, while null to an empty string counts as a change and notifies.
                if (string.Equals(tipoDeNota, value)) return;
                this.tipoDeNota = value;
                OnPropertyChanged(Campo.TipoDeNota);
            }
        }

        public string Serie
        {
            get { return serie; }
            set
            {
                if (string.Equals(serie, value)) return;
                this.serie = value;
                OnPropertyChanged(Campo.Serie);
            }
        }

        public int NumeroDaUltimaNota
        {
            get { return numeroDaUltimaNota; }
            set
            {
                if (numeroDaUltimaNota == value) return;
                // The field is assigned before notifying, so any handler that reads
                // NumeroDaUltimaNota sees the new value.
                this.numeroDaUltimaNota = value;
                OnPropertyChanged(Campo.NumeroDaUltimaNota);
            }
        }

        public int NumeroDoUltimoRPS
        {
            get { return numeroDoUltimoRPS; }
            set
            {
                if (numeroDoUltimoRPS == value) return;
                this.numeroDoUltimoRPS = value;
                OnPropertyChanged(Campo.NumeroDoUltimoRPS);
            }
        }

        public int NumeroDoUltimoLoteDeRPS
        {
            get { return numeroDoUltimoLoteDeRPS; }
            set
            {
                if (numeroDoUltimoLoteDeRPS == value) return;
                this.numeroDoUltimoLoteDeRPS = value;
                OnPropertyChanged(Campo.NumeroDoUltimoLoteDeRPS);
            }
        }
    }
}
