/*
 * Holds the fields of one record: an animal id, a date, a name and an optional id. Each setter
 * stores a new value only when it differs from the current one, then passes the matching
 * NomeDaPropriedade key to the inherited OnPropertyChanged.
 */
namespace Domain.Pecuaria
{
    public class CoberturaBO : BasicBO
    {
        private int _idAnimal;
        public int IdAnimal
        {
            get { return this._idAnimal; }
            set
            {
                // Returning early means assigning the same id raises no change notification.
                if (_idAnimal == value) return;
                _idAnimal = value;
                OnPropertyChanged(NomeDaPropriedade.IdAnimal);
            }
        }

        private System.DateTime _dataDaCobertura;
        public System.DateTime DataDaCobertura
        {
            get { return this._dataDaCobertura; }
            set
            {
                // DateTime equality compares only ticks and ignores Kind, so the same ticks marked
                // Local or Utc count as unchanged.
                if (System.DateTime.Equals(_dataDaCobertura, value)) return;
                _dataDaCobertura = value;
                OnPropertyChanged(NomeDaPropriedade.DataDaCobertura);
            }
        }

        private string _nomeDoTouro;
        public string NomeDoTouro
        {
            get { return this._nomeDoTouro; }
            set
            {
                // Ordinal comparison is case-sensitive: changing "Nelore" to "nelore" raises a
                // notification, while null to null does not.
                if (string.Equals(_nomeDoTouro, value, System.StringComparison.Ordinal)) return;
                _nomeDoTouro = value;
                OnPropertyChanged(NomeDaPropriedade.NomeDoTouro);
            }
        }

        private int? _idPesagemVacinacao;
        public int? IdPesagemVacinacao
        {
            get
            {
                return this._idPesagemVacinacao;
            }
            set
            {
                // Lifted nullable equality treats null and null as equal, and null and 5 as
                // different.
                if (_idPesagemVacinacao == value) return;
                _idPesagemVacinacao = value;
                OnPropertyChanged(NomeDaPropriedade.IdPesagemVacinacao);
            }
        }
    }
}
