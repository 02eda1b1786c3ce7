/*
 * Feed-loading order and its items. AdicionaItem ties each item to the order by copying the
 * current Id and repository. It also subscribes the item's OrdemChanged to the order's
 * PropertyChanged, so later notifications for Id or Repositorio from the order reach every item
 * added so far.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Domain.Racoes
{
    public class OrdemDeCarregamentoDeRacaoBO : BasicBO
    {
        public DateTime DataDeEmissao { get; set; }
        public int IdGranja { get; set; }
        public int IdUsuarioDeEmissao { get; set; }
        public List<Item> Itens { get; } = new List<Item>();

        /// <summary>
        /// If the order has no Id yet, the item starts with the current value and takes the new one
        /// when the order reports it. Adding one item twice lists it twice and subscribes it twice.
        /// </summary>
        public void AdicionaItem(Item item)
        {
            item.IdOrdemDeCarregamento = Id;
            item.Repositorio = repositorio;
            PropertyChanged += item.OrdemChanged;
            Itens.Add(item);
        }

        public class Item : BasicBO
        {
            public int IdItemDePedido { get; set; }
            public int IdBatelada { get; set; }
            public decimal Quantidade { get; set; }
            public int IdOrdemDeCarregamento { get; set; }

            /// <summary>
            /// Expects the sender to be the order; it ignores other property names.
            /// </summary>
            public void OrdemChanged(object sender, PropertyChangedEventArgs e)
            {
                switch (e.PropertyName)
                {
                    case "Id":
                        IdOrdemDeCarregamento = (sender as OrdemDeCarregamentoDeRacaoBO).Id;
                        break;
                    case "Repositorio":
                        repositorio = (sender as OrdemDeCarregamentoDeRacaoBO).Repositorio;
                        break;
                }
            }
        }
    }
}
