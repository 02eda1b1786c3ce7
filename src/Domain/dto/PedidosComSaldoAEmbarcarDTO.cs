/*
 * Wraps a list of feed orders with pass-through Add, Insert and Remove, a summed quantity, and a
 * find-or-create lookup. Pedidos is never created here, so it must be assigned first.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace Domain.dto
{
    public class PedidosComSaldoAEmbarcarDTO{
        public List<PedidoDeRacao> Pedidos { get; set; }

        /// <summary>
        /// Recomputed on every read: orders with items of 10 and 5 and of 3 give 18. An empty list
        /// gives 0.
        /// </summary>
        public decimal QuantidadeTotal{ get{
            decimal qt = 0;
            foreach(var p in Pedidos)
                qt += p.Itens.Sum(i => i.QuantidadeAjustada);
            return qt;
        } }

        public void Add(PedidoDeRacao pedido){
            Pedidos.Add(pedido);
        }

        public void Insert(int index, PedidoDeRacao pedido)
        {
            Pedidos.Insert(index, pedido);
        }

        public void Remove(PedidoDeRacao pedido)
        {
            Pedidos.Remove(pedido);
        }

        public PedidoDeRacao FindOrCreate(int idPedido, int idGranja, string nomeDaGranja){
            // A match is by Id only; on a hit, IdGranja and the name are left unchanged.
            PedidoDeRacao pedido = Pedidos.FirstOrDefault(p => p.Id == idPedido);
            if (pedido != null)
                return pedido;

            pedido = new PedidoDeRacao(){
                Id = idPedido,
                IdGranja = idGranja,
                NomeDaGranja = nomeDaGranja
            };
            // A new order gets an empty item list so that QuantidadeTotal can sum it. It is
            // appended at the end.
            pedido.Itens = new System.ComponentModel.BindingList<ItemDePedidoDeRacao>();
            Pedidos.Add(pedido);
            return pedido;
        }
    }
}
