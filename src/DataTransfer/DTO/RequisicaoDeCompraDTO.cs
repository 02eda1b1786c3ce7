/*
 * Purchase requisition: date, company, optional cost center, requesting user and name, status
 * text, title, stamp and requested items.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RequisicaoDeCompraDTO
    {
        public DateTime Data { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdUsuario { get; set; }
        public string NomeDoSolicitante { get; set; }
        public string Situacao { get; set; }
        public string Titulo { get; set; }
        /// <summary>
        /// True only when Situacao equals "Cancelada" exactly, case included; null or any other
        /// text gives false.
        /// </summary>
        public bool IsCancelada { get { return Situacao == "Cancelada"; } }
        public byte[] TimeStamp { get; set; }
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdRequisicaoDeCompra { get; set; }
            /// <summary>
            /// An item can point to a stock item, fixed-asset item or order item through these
            /// nullable ids; the DTO does not enforce which one is set.
            /// </summary>
            public int? IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdItemDeOrdem { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public string Aplicacao { get; set; }
            public string Destino { get; set; }
            public string NomeDoItem { get; set; }
            public string Observacoes { get; set; }
            public string Prioridade { get; set; }
            public decimal Quantidade { get; set; }
            public string Referencia { get; set; }
            public string ReferenciaAlternativa { get; set; }
        }
    }
}
