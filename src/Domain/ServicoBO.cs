/*
 * Holds a code, a description and a CNAE code as strings. Each setter stores the value and calls
 * OnPropertyChanged with its Campo key only when the value differs ordinally from the stored one.
 */
namespace Domain.Servicos
{
    public class ServicoISSBO : BasicBO
    {
        private string codigo;
        private string descricao;
        private string codigoCnae;


        public string Codigo
        {
            get { return codigo; }
            set
            {
                // Two nulls count as equal, so clearing an already-null code raises nothing, while
                // a case-only change such as "a" to "A" does notify.
                if (string.Equals(codigo,value)) return;
                this.codigo = value;
                OnPropertyChanged(Campo.Codigo);
            }
        }

        public string Descricao
        {
            get { return descricao; }
            set
            {
                if (string.Equals(descricao, value)) return;
                this.descricao = value;
                OnPropertyChanged(Campo.Descricao);
            }
        }

        public string CodigoCnae
        {
            get { return codigoCnae; }
            set
            {
                if (string.Equals(codigoCnae, value)) return;
                this.codigoCnae = value;
                OnPropertyChanged(Campo.CodigoCnae);
            }
        }
    }
}
