/*
 * Cheque with its number and status; SequenciaChanged copies the Id and repository from a
 * SequenciaDeChequesBO whenever that sequence reports a change to either.
 */
using System.ComponentModel;

namespace Domain.Financeiro
{
    public class ChequeBO : BasicBO
    {
        public int IdSequencia { get; set; }
        public int Numero { get; set; }
        public string Situacao { get; set; }
        /// <summary>
        /// Expects the sender to be a SequenciaDeChequesBO; it ignores any other property name.
        /// </summary>
        public void SequenciaChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Id":
                    IdSequencia = (sender as SequenciaDeChequesBO).Id;
                    break;
                case "Repositorio":
                    repositorio = (sender as SequenciaDeChequesBO).Repositorio;
                    break;
            }
        }
    }
}
