/*
 * Models a purchase requisition as an observable domain object that owns its line items and
 * controls how its status text may change. The requisition and each nested Item raise
 * property-change notifications, but only when a value really changes. Each added item subscribes
 * to the requisition's PropertyChanged, so later changes to the requisition's Id or Repositorio
 * reach the item. Atualiza validates a DTO, copies its fields and rebuilds the item list, reusing
 * items that already have a positive Id. Aprova, Cancela and AtribuiSituacaoCompletamenteAtendida
 * move the status between fixed strings, and VinculaOrdemDeCompra and DesvinculaOrdemDeCompra set
 * or clear each item's IdItemDeOrdem against a purchase order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using DataTransfer.Constants.Compras;
using DataTransfer.DTO;
namespace Domain.Compras
{
    /// <summary>
    /// Every setter returns early when the value is unchanged, so a notification means a real
    /// change.
    /// </summary>
    public class RequisicaoDeCompraBO : BasicBO
    {
        
        
        /// <summary>
        /// The list instance never changes, and Itens hands out this same list. Items added
        /// straight to it skip AdicionaItem, so they get no parent Id, no repository and no event
        /// subscription.
        /// </summary>
        readonly List<Item> _itens = new List<Item>();
        DateTime _data;
        string _titulo;
        int _idUsuario;
        int _idEmpresa;
        int? _idCentroDeCusto;
        string _situacao;
        string _nomeDoSolicitante;
        #region VERSÃO 1-M PARA ENTITIES DO ITEM
        public List<Item> Itens { get { return _itens; } }
        #endregion

        public DateTime Data
        {
            get { return _data; }
            set
            { 
                if(DateTime.Equals(_data, value)) { return ; }
                _data = value;
                
                OnPropertyChanged(ReqCompraProps.Data);
            }
        }
        /// <summary>
        /// The ordinal comparison is case-sensitive, so a change that only alters letter case still
        /// raises a notification.
        /// </summary>
        public string Titulo
        {
            get { return _titulo; }
            set
            {
                if (String.Equals(_titulo, value, StringComparison.Ordinal)) { return; }
                _titulo = value;
                
                OnPropertyChanged(ReqCompraProps.Titulo);
            }
        }
        public int IdUsuario
        {
            get { return _idUsuario; }
            set
            {
                if (_idUsuario == value) { return; }
                _idUsuario = value;
                
                OnPropertyChanged(ReqCompraProps.IdUsuario);
            }
        }
        public int IdEmpresa
        {
            get { return _idEmpresa; }
            set
            {
                if (_idEmpresa == value) { return; }
                _idEmpresa = value;
                
                OnPropertyChanged(ReqCompraProps.IdEmpresa);
            }
        }
        public int? IdCentroDeCusto
        {
            get { return _idCentroDeCusto; }
            set
            {
                if (Nullable.Equals(_idCentroDeCusto, value)) { return; }
                _idCentroDeCusto = value;
                
                OnPropertyChanged(ReqCompraProps.IdCentroDeCusto);
            }
        }
        /// <summary>
        /// The four Is* flags are computed from this string, so the setter raises a notification
        /// for each flag before the one for Situacao itself. Bindings to the flags would go stale
        /// without this.
        /// </summary>
        public string Situacao
        {
            get { return _situacao; }
            set
            {
                if (String.Equals(_situacao, value, StringComparison.Ordinal)) { return; }
                _situacao = value;
                
                OnPropertyChanged(ReqCompraProps.IsAguardandoAprovacao);
                OnPropertyChanged(ReqCompraProps.IsAprovada);
                OnPropertyChanged(ReqCompraProps.IsCancelada);
                OnPropertyChanged(ReqCompraProps.IsCompletamenteAtendida);
                OnPropertyChanged(ReqCompraProps.Situacao);
            }
        }
        public string NomeDoSolicitante
        {
            get { return _nomeDoSolicitante; }
            set
            {
                if (String.Equals(_nomeDoSolicitante, value, StringComparison.Ordinal)) { return; }
                _nomeDoSolicitante = value;
                
                OnPropertyChanged(ReqCompraProps.NomeDoSolicitante);
            }
        }
        
        /// <summary>
        /// Each status flag is an exact ordinal match against a literal, accents and case included.
        /// A null or unknown Situacao makes all four flags false.
        /// </summary>
        public bool IsAguardandoAprovacao 
        { 
            get { return Situacao == "Aguardando aprovação"; } 
        }
        public bool IsAprovada
        {
            get { return Situacao == "Aprovada"; }
        }
        public bool IsCancelada
        {
            get { return Situacao == "Cancelada"; }
        }
        public bool IsCompletamenteAtendida
        {
            get { return Situacao == "Completamente atendida"; }
        }
        
        /// <summary>
        /// True as soon as one item carries an order-item link. Cancela clears every link, so after
        /// it this is false.
        /// </summary>
        public bool IsRelacionadaAOrdensDeCompras
        {
            get { return Itens.Any(i => i.IdItemDeOrdem.HasValue); }
        }

        /// <summary>
        /// Copies the requisition's current Id and repository onto the item, then subscribes the
        /// item so that later Id or Repositorio notifications flow down to it. Adding the same item
        /// twice puts it in the list twice and subscribes its handler twice.
        /// </summary>
        public void AdicionaItem(Item item)
        {
            _itens.Add(item);
            item.IdRequisicaoDeCompra = Id;
            item.Repositorio = repositorio;
            this.PropertyChanged += item.RequisicaoChanged;
        }
        public void AdicionaItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens)
            {
                AdicionaItem(item);
            }
        }
        

        /// <summary>
        /// All checks run before any field is assigned, so a rejected DTO leaves the requisition
        /// untouched. The messages are gathered so the caller gets every problem in one exception.
        /// </summary>
        public void Atualiza(RequisicaoDeCompraDTO requisicaoDTO)
        {
            StringBuilder msg = new StringBuilder();
            // Rejects dates at or before SqlDateTime.MinValue, the smallest value a SQL Server
            // datetime column accepts.
            if (requisicaoDTO.Data <= (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue)
            {
                msg.AppendLine("Data de emissão inválida!");
            }
            if (requisicaoDTO.IdEmpresa == 0)
            {
                msg.AppendLine("Empresa não informada!");
            }
            // A cancelled requisition may be updated only if the DTO keeps it cancelled. Any other
            // move out of cancellation is refused.
            if (this.IsCancelada && !requisicaoDTO.IsCancelada)
            {
                msg.AppendLine("Alteração de situação não permitida!");
            }
            if (msg.Length > 0)
            {
                throw new Exception(msg.ToString());
            }
            Data = requisicaoDTO.Data;
            IdCentroDeCusto = requisicaoDTO.IdCentroDeCusto;
            IdEmpresa = requisicaoDTO.IdEmpresa;
            IdUsuario = requisicaoDTO.IdUsuario;
            NomeDoSolicitante = requisicaoDTO.NomeDoSolicitante;
            Situacao = requisicaoDTO.Situacao;
            Titulo = requisicaoDTO.Titulo;
            TimeStamp = requisicaoDTO.TimeStamp;
            
            // Only items with a positive Id are indexed for reuse. ToDictionary throws if two
            // current items share an Id.
            var itensDoBD = Itens.Where(i => i.Id > 0).ToDictionary(i => i.Id);

            // Handlers are removed before the list is cleared so that dropped items no longer
            // receive the requisition's notifications. Reused items are subscribed again through
            // AdicionaItem.
            foreach (var item in this.Itens)
                this.PropertyChanged -= item.RequisicaoChanged;
            this.Itens.Clear();
            // The DTO decides the final item list. For current items with Ids 5 and 7 and DTO
            // items with Ids 5 and 0, item 5 is reused and overwritten, Id 0 becomes a new Item,
            // and item 7 is dropped.
            foreach (var itemNoDTO in requisicaoDTO.Itens)
            {
                // A DTO Id that matches no current item gets a fresh Item, and the DTO's Id is not
                // copied onto it.
                Item itemAtualizado = itensDoBD.ContainsKey(itemNoDTO.Id) ? itensDoBD[itemNoDTO.Id] : new Item();
                itemAtualizado.Aplicacao = itemNoDTO.Aplicacao;
                itemAtualizado.Destino = itemNoDTO.Destino;
                itemAtualizado.IdItemDeEstoque = itemNoDTO.IdItemDeEstoque;
                itemAtualizado.IdItemDeImobilizado = itemNoDTO.IdItemDeImobilizado;
                itemAtualizado.IdItemDeOrdem = itemNoDTO.IdItemDeOrdem;
                // AdicionaItem then overwrites this with the requisition's own Id, so the DTO
                // value does not last.
                itemAtualizado.IdRequisicaoDeCompra = itemNoDTO.IdRequisicaoDeCompra;
                itemAtualizado.IdUnidadeDeMedida = itemNoDTO.IdUnidadeDeMedida;
                itemAtualizado.NomeDoItem = itemNoDTO.NomeDoItem;
                itemAtualizado.Observacoes = itemNoDTO.Observacoes;
                itemAtualizado.Prioridade = itemNoDTO.Prioridade;
                itemAtualizado.Quantidade = itemNoDTO.Quantidade;
                itemAtualizado.Referencia = itemNoDTO.Referencia;
                itemAtualizado.ReferenciaAlternativa = itemNoDTO.ReferenciaAlternativa;
                AdicionaItem(itemAtualizado);
            }
        }
        /// <summary>
        /// Approval is allowed only from the awaiting-approval state. Any other value, null
        /// included, throws with the current status in the message.
        /// </summary>
        public void Aprova()
        {
            if (this.Situacao != "Aguardando aprovação")
            {
                throw new Exception("Operação não permitida para requisições que se encontram na situação '" + this.Situacao + "'!");
            }
            this.Situacao = "Aprovada";
        }
        /// <summary>
        /// Releases every item from its order link before the status changes, so a cancelled
        /// requisition keeps no ties to purchase orders.
        /// </summary>
        public void Cancela()
        {
            if (this.IsCancelada)
            {
                throw new Exception("Requisição já cancelada anteriormente!");
            }
            foreach (var item in this.Itens)
            {
                item.IdItemDeOrdem = null;
            }
            this.Situacao = "Cancelada";
        }
        /// <summary>
        /// Only the awaiting-approval and cancelled states are refused. Any other value, including
        /// null or a status that is already complete, is overwritten.
        /// </summary>
        public void AtribuiSituacaoCompletamenteAtendida()
        {
            if (this.IsAguardandoAprovacao || this.IsCancelada)
            {
                throw new Exception("Operação não permitida para requisição na situação '" + this.Situacao + "'!");
            }
            this.Situacao = "Completamente atendida";
        }
        /// <summary>
        /// Walks each order item's linked requisition items and keeps only those that belong to
        /// this requisition. Each match is found here by Id and its IdItemDeOrdem is set to the
        /// order item's Id. A requisition item listed under two order items ends with the Id of the
        /// last one, and Ids with no local item are skipped.
        /// </summary>
        public void VinculaOrdemDeCompra(OrdemDeCompraBO ordemDeCompra)
        {
            foreach (var itemDaOrdem in ordemDeCompra.Itens)
            {
                if (itemDaOrdem.ItensDeRequisicoes == null) { continue; }
                foreach (var itemDeRequisicao in itemDaOrdem.ItensDeRequisicoes)
                {
                    if (itemDeRequisicao.IdRequisicaoDeCompra != this.Id) { continue; }
                    var itemModificado = this.Itens.FirstOrDefault(i => i.Id == itemDeRequisicao.Id);
                    if(itemModificado != null)
                    {
                        itemModificado.IdItemDeOrdem = itemDaOrdem.Id;
                    }
                }
            }
        }
        /// <summary>
        /// Clears only links that point at one of this order's items, so links to other orders
        /// stay. ToDictionary throws if the order holds two items with the same Id.
        /// </summary>
        public void DesvinculaOrdemDeCompra(OrdemDeCompraBO ordemDeCompra)
        {
            var idsItensOrdem = ordemDeCompra.Itens.Select(i => i.Id).ToDictionary(i => i, i => i);
            foreach (var item in this.Itens)
            {
                if(item.IdItemDeOrdem != null &&  idsItensOrdem.ContainsKey(item.IdItemDeOrdem.Value))
                {
                    item.IdItemDeOrdem = null;
                }
            }
        }


        /// <summary>
        /// Line item of a requisition. Each setter compares with the stored value (ordinal for
        /// strings) and raises a notification only on a real change.
        /// </summary>
        public class Item : BasicBO
        {
            
            int? _idItemDeEstoque;
            int _idRequisicaoDeCompra;
            string _prioridade;
            Decimal _quantidade;
            string _referencia;
            string _observacoes;
            string _nomeDoItem;
            int _idUnidadeDeMedida;
            string _aplicacao;
            int? _idItemDeImobilizado;
            string _referenciaAlternativa;
            string _destino;
            /// <summary>
            /// Holds the Id of the purchase-order item that covers this line, or null when the line
            /// is not covered. IsRelacionadaAOrdensDeCompras, Cancela and the link and unlink
            /// methods all read or write it.
            /// </summary>
            int? _idItemDeOrdem;
            public int? IdItemDeEstoque
            {
                get { return _idItemDeEstoque; }
                set
                {
                    if (Nullable.Equals(_idItemDeEstoque, value)) { return; }
                    _idItemDeEstoque = value;
                    
                    OnPropertyChanged(ReqCompraProps.IdItemDeEstoque);
                }
            }
            public int IdRequisicaoDeCompra
            {
                get { return _idRequisicaoDeCompra; }
                set
                {
                    if (_idRequisicaoDeCompra == value) { return; }
                    _idRequisicaoDeCompra = value;
                    
                    OnPropertyChanged(ReqCompraProps.IdRequisicaoDeCompra);
                }
            }
            public string Prioridade
            {
                get { return _prioridade; }
                set
                {
                    if (String.Equals(_prioridade, value, StringComparison.Ordinal)) { return; }
                    _prioridade = value;
                    
                    OnPropertyChanged(ReqCompraProps.Prioridade);
                }
            }
            public Decimal Quantidade
            {
                get { return _quantidade; }
                set
                {
                    if (Decimal.Equals(_quantidade, value)) { return; }
                    _quantidade = value;
                    
                    OnPropertyChanged(ReqCompraProps.Quantidade);
                }
            }
            public string Referencia
            {
                get { return _referencia; }
                set
                {
                    if (String.Equals(_referencia, value, StringComparison.Ordinal)) { return; }
                    _referencia = value;
                    
                    OnPropertyChanged(ReqCompraProps.Referencia);
                }
            }
            public string Observacoes
            {
                get { return _observacoes; }
                set
                {
                    if (String.Equals(_observacoes, value, StringComparison.Ordinal)) { return; }
                    _observacoes = value;
                    
                    OnPropertyChanged(ReqCompraProps.Observacoes);
                }
            }

            public string NomeDoItem
            {
                get { return _nomeDoItem; }
                set
                {
                    if (String.Equals(_nomeDoItem, value, StringComparison.Ordinal)) { return; }
                    _nomeDoItem = value;
                    
                    OnPropertyChanged(ReqCompraProps.NomeDoItem);
                }
            }
            
            public int IdUnidadeDeMedida
            {
                get { return _idUnidadeDeMedida; }
                set
                {
                    if (_idUnidadeDeMedida == value) { return; }
                    _idUnidadeDeMedida = value;
                    
                    OnPropertyChanged(ReqCompraProps.IdUnidadeDeMedida);
                }
            }
            public string Aplicacao
            {
                get { return _aplicacao; }
                set
                {
                    if (String.Equals(_aplicacao, value, StringComparison.Ordinal)) { return; }
                    _aplicacao = value;
                    
                    OnPropertyChanged(ReqCompraProps.Aplicacao);
                }
            }
            public int? IdItemDeImobilizado
            {
                get { return _idItemDeImobilizado; }
                set
                {
                    if (Nullable.Equals(_idItemDeImobilizado, value)) { return; }
                    _idItemDeImobilizado = value;
                    
                    OnPropertyChanged(ReqCompraProps.IdItemDeImobilizado);
                }
            }
            public string ReferenciaAlternativa
            {
                get { return _referenciaAlternativa; }
                set
                {
                    if (String.Equals(_referenciaAlternativa, value, StringComparison.Ordinal)) { return; }
                    _referenciaAlternativa = value;
                    
                    OnPropertyChanged(ReqCompraProps.ReferenciaAlternativa);
                }
            }
            public string Destino
            {
                get { return _destino; }
                set
                {
                    if (String.Equals(_destino, value, StringComparison.Ordinal)) { return; }
                    _destino = value;
                    
                    OnPropertyChanged(ReqCompraProps.Destino);
                }
            }
            public int? IdItemDeOrdem
            {
                get { return _idItemDeOrdem; }
                set
                {
                    if (Nullable.Equals(_idItemDeOrdem, value)) { return; }
                    _idItemDeOrdem = value;
                    
                    OnPropertyChanged(ReqCompraProps.IdItemDeOrdem);
                }
            }

            /// <summary>
            /// Subscribed by AdicionaItem to the parent's PropertyChanged. It reacts only to the
            /// names "Id" and "Repositorio", pulling the new value from the sender. All other names
            /// are ignored, so the item keeps its own copies of everything else.
            /// </summary>
            public void RequisicaoChanged(object sender, PropertyChangedEventArgs e)
            {
                switch (e.PropertyName)
                {
                    case "Id":
                        IdRequisicaoDeCompra = (sender as RequisicaoDeCompraBO).Id;
                        break;
                    case "Repositorio":
                        this.repositorio = (sender as RequisicaoDeCompraBO).Repositorio;
                        break;
                    default:
                        break;
                }
                
            }
            
           
        }
    }
}
