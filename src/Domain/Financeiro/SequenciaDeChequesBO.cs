/*
 * Models a range of check numbers for one checking account, plus the checks attached to it. Each
 * property setter raises a change notification only when the value really changes, and each added
 * check subscribes to those notifications. Valida asks the repository for the account's lowest and
 * highest existing check numbers and rejects an overlapping range. EntityChanged copies Id and
 * TimeStamp back from an entity that raised a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Domain.entity;
using Domain.Repository;
using Infra;

namespace Domain.Financeiro
{
    public class SequenciaDeChequesBO : BasicBO
    {
        public int IdContaCorrente
        {
            get { return this.idContaCorrente; }
            set
            {
                // Equal values return early, so listeners see no notification for a set that
                // leaves the value unchanged.
                if (this.idContaCorrente == value)
                    return;
                this.idContaCorrente = value;
                OnPropertyChanged(SequenciaDeChequesProperties.IdContaCorrente);
            }
        }
        private int idContaCorrente;

        public DateTime DataDeRegistro
        {
            get { return this.dataDeRegistro; }
            set
            {
                if (this.dataDeRegistro == value)
                    return;
                this.dataDeRegistro = value;
                OnPropertyChanged(SequenciaDeChequesProperties.DataDeRegistro);
            }
        }
        private DateTime dataDeRegistro;

        public int NumeroInicial
        {
            get { return this.numeroInicial; }
            set
            {
                if (this.numeroInicial == value)
                    return;
                this.numeroInicial = value;
                OnPropertyChanged(SequenciaDeChequesProperties.NumeroInicial);
            }
        }
        private int numeroInicial;

        public int NumeroFinal
        {
            get { return this.numeroFinal; }
            set
            {
                if (this.numeroFinal == value)
                    return;
                this.numeroFinal = value;
                OnPropertyChanged(SequenciaDeChequesProperties.NumeroFinal);
            }
        }
        private int numeroFinal;

        public List<ChequeBO> Cheques
        {
            get { return this.cheques; }
            private set
            {
                if (Equals(this.cheques, value))
                    return;
                this.cheques = value;
                OnPropertyChanged(SequenciaDeChequesProperties.Cheques);
            }
        }
        private List<ChequeBO> cheques;

        public SequenciaDeChequesBO()
        {
            Cheques = new List<ChequeBO>();
        }

        /// <summary>
        /// The check takes this sequence's current Id and repository, then subscribes to
        /// PropertyChanged, so its SequenciaChanged receives every later change notification raised
        /// by this sequence.
        /// </summary>
        public void AdicionaCheque(ChequeBO cheque)
        {
            this.Cheques.Add(cheque);
            cheque.IdSequencia = this.Id;
            cheque.Repositorio = this.Repositorio;
            this.PropertyChanged += cheque.SequenciaChanged;
        }

        public void Valida()
        {
            StringBuilder msgDeErros = new StringBuilder();

            // The existing numbers are treated as the full span from lowest to highest, so gaps
            // inside that span count as taken: with cheques 1–10 and 50–60, a new range 20–30
            // still intersects 1–60 and throws.
            int menorNumeroDeChequeDaConta = this.repositorio.SequenciasDeCheques.MenorNumeroDeChequeDaConta(this.IdContaCorrente);
            int maiorNumeroDeChequeDaConta = this.repositorio.SequenciasDeCheques.MaiorNumeroDeChequeDaConta(this.IdContaCorrente);
            var sequenciaExistente = new Conjunto(menorNumeroDeChequeDaConta, maiorNumeroDeChequeDaConta);
            // If NumeroInicial is greater than NumeroFinal, this set is empty, the intersection
            // finds nothing, and no exception is thrown.
            var sequenciaEmEdicao = new Conjunto(this.NumeroInicial, this.NumeroFinal);
            if (sequenciaEmEdicao.Numeros.Intersect(sequenciaExistente.Numeros).Any())
            {
                throw new Exception("A conta corrente já possui cheques com os mesmos números da sequência!");
            }

            if (msgDeErros.Length > 0)
                throw new Exception(msgDeErros.ToString());
        }

        /// <summary>
        /// Expands an inclusive start..end range into an explicit list of integers, which makes
        /// memory use grow with the width of the range.
        /// </summary>
        private class Conjunto
        {
            private int NumeroInicial { get; set; }
            private int NumeroFinal { get; set; }
            
            public List<int> Numeros { get; private set; }

            public Conjunto(int numeroInicial, int numeroFinal)
            {
                this.NumeroInicial = numeroInicial;
                this.NumeroFinal = numeroFinal;
                this.Numeros = new List<int>();
                for (int numero = this.NumeroInicial; numero <= this.NumeroFinal; numero++)
                {
                    Numeros.Add(numero);
                }
            }

        }


        /// <summary>
        /// Only the "Id" and "TimeStamp" property names are copied from the sender, which is cast
        /// to BasicEntity. Any other property change is ignored.
        /// </summary>
        public void EntityChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Id":
                    this.Id = (sender as BasicEntity).Id;
                    break;
                case "TimeStamp":
                    this.TimeStamp = (sender as Domain.entity.BasicEntity).TimeStamp;
                    break;
                default:
                    break;
            }
        }
    }
}
