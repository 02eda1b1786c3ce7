/*
 * Stock movement record that loads its stock item lazily from the repository and caches it until
 * IdItem changes to a different value.
 */
using System;

namespace Domain.Estoques
{
    public class MovimentoDeEstoqueBO : BasicBO
    {
        public decimal CustoMedio { get; set; }
        public DateTime DataEHora { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Historico { get; set; }
        private int idItem;
        public int IdItem
        {
            get { return idItem; }
            set
            {
                if (idItem == value) return;
                idItem = value;
                // Clearing the cache makes the next ItemDeEstoque read load the item for the new
                // id; setting the same id returns early and keeps the cache.
                itemDeEstoque = null;
            }
        }
        public int IdLocal { get; set; }
        public int IdOrigem { get; set; }
        public int IdUnidadeDeMedida { get; set; }
        public int IdUnidadeDeVolume { get; set; }
        public int IdUsuario { get; set; }
        public int Multiplo { get; set; }
        public string Natureza { get; set; }
        public int NumeroDeVolumes { get; set; }
        public string NumeroDocumento { get; set; }
        public string Origem { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }

        private ItemDeEstoqueBO itemDeEstoque;
        public ItemDeEstoqueBO ItemDeEstoque
        {
            get
            {
                // Loads once through repositorio.ItensDeEstoque.Consulta(idItem), throws when no
                // repository is set or no item comes back, and hands the repository on to the
                // loaded item.
                if (itemDeEstoque != null) return itemDeEstoque;
                if (repositorio == null) throw new Exception("Falha ao obter o repositório de itens de estoque!");
                itemDeEstoque = repositorio.ItensDeEstoque.Consulta(idItem);
                if (itemDeEstoque == null) throw new Exception($"Item de estoque {idItem} não encontrado!");
                itemDeEstoque.Repositorio = repositorio;
                return itemDeEstoque;
            }
        }
    }
}
