/*
 * Models a labour entry header with a service order id and a reference date, plus a list of worker
 * Items. Adding an Item copies the parent's current Id and Repositorio into it and subscribes it
 * to the parent's PropertyChanged. If the parent later raises a notification for "Id" or
 * "Repositorio", every attached Item copies the new value. Atualiza rebuilds the item list from a
 * DTO and reuses existing items whose Id matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO;
using hi = Constants.HumanInterfaces.ApontamentoDeMaoDeObra;

namespace Domain.ControleAgricola {
    public class ApontamentoDeMaoDeObraBO : BasicBO
    {
        #region Properties  
  
        private int idOrdemDeServico;
        public int IdOrdemDeServico
        {
            get { return idOrdemDeServico; }
            set
            {
                if (idOrdemDeServico == value) return;
                idOrdemDeServico = value;
                OnPropertyChanged(hi.IdOrdemDeServico);
            }
        }
        
        private System.DateTime dataDeReferencia;
        public System.DateTime DataDeReferencia
        {
            get { return dataDeReferencia; }
            set
            {
                if (dataDeReferencia == value) return;
                dataDeReferencia = value;
                OnPropertyChanged(hi.DataDeReferencia);
            }
        }

	    #endregion
        
        /// <summary>
        /// The list itself is mutable, but adding to it directly skips the Id copy and the event
        /// subscription, so use AdicionaItem and RemoveItem.
        /// </summary>
        public List<Item> Itens { get; } = new List<Item>();

        public class Item : BasicBO
        {
            #region Properties
   
        
            private int idApontamento;
            public int IdApontamento
            {
                get { return idApontamento; }
                set
                {
                    if (idApontamento == value) return;
                    idApontamento = value;
                    OnPropertyChanged(hi.IdApontamento);
                }
            }
        
            private int idFuncionario;
            public int IdFuncionario
            {
                get { return idFuncionario; }
                set
                {
                    if (idFuncionario == value) return;
                    idFuncionario = value;
                    OnPropertyChanged(hi.IdFuncionario);
                }
            }
        
            private decimal horasTrabalhadas;
            public decimal HorasTrabalhadas
            {
                get { return horasTrabalhadas; }
                set
                {
                    if (horasTrabalhadas == value) return;
                    horasTrabalhadas = value;
                    OnPropertyChanged(hi.HorasTrabalhadas);
                }
            }

	        #endregion
            
            /// <summary>
            /// Handles the parent's PropertyChanged. It reacts only to the literal names "Id" and
            /// "Repositorio" and ignores everything else.
            /// </summary>
            public void ApontamentoChanged(object sender, PropertyChangedEventArgs e)
            {
                switch(e.PropertyName)
                {
                    case "Id":
                        IdApontamento = (sender as ApontamentoDeMaoDeObraBO).Id;
                        break;
                    case "Repositorio":
                        repositorio = (sender as ApontamentoDeMaoDeObraBO).Repositorio;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the parent's Id as it is right now, then relies on the subscription for later
        /// changes. Adding the same item twice lists it twice and subscribes its handler twice.
        /// </summary>
        public void AdicionaItem(Item item)
        {
            item.IdApontamento = Id;
            item.Repositorio = repositorio;
            PropertyChanged += item.ApontamentoChanged;
            Itens.Add(item);
        }

        public void AdicionaItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens)
                AdicionaItem(item);
        }

        /// <summary>
        /// Unsubscribes before removing. An item that is not in the list is harmless: -= is a no-op
        /// and Remove returns false.
        /// </summary>
        public void RemoveItem(Item item)
        {
            PropertyChanged -= item.ApontamentoChanged;
            Itens.Remove(item);
        }

        /// <summary>
        /// Passing Itens itself would modify the list while it is enumerated; use the parameterless
        /// overload for that.
        /// </summary>
        public void RemoveItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens)
                RemoveItem(item);
        }

        public void RemoveItens()
        {
            // ToList takes a snapshot, because RemoveItem changes Itens, and enumerating it
            // directly would throw InvalidOperationException.
            foreach (var item in Itens.ToList())
                RemoveItem(item);
        }

        
        public void Atualiza(ApontamentoDeMaoDeObraDTO apontamentoDTO)
        {
            DataDeReferencia = apontamentoDTO.DataDeReferencia;
            IdOrdemDeServico = apontamentoDTO.IdOrdemDeServico;

            // Only saved items (Id > 0) are kept for reuse. ToDictionary throws if two items share
            // an Id.
            var itensAntes = Itens.Where(i => i.Id > 0).ToDictionary(i => i.Id);
            RemoveItens();
            foreach (var itemDTO in apontamentoDTO.Itens)
            {
                // Example: the list holds items 7 and 0, and the DTO has items 7 and 9. Item 7 is
                // reused with the new hours and worker. The Id-0 item is dropped. Item 9 becomes a
                // fresh Item whose Id is not taken from the DTO.
                var itemAntes = itemDTO.Id > 0 && itensAntes.ContainsKey(itemDTO.Id) ? itensAntes[itemDTO.Id] : new Item();
                itemAntes.HorasTrabalhadas = itemDTO.HorasTrabalhadas;
                itemAntes.IdFuncionario = itemDTO.IdFuncionario;
                AdicionaItem(itemAntes);
            }
        }
    }
}
