/*
 * Models one month's feed inventory at a farm and storage location as a list of items, each
 * holding a stock item and the quantity consumed, and turns it into stock outflows and an
 * accounting entry. The farm, storage location and stock items are loaded lazily through the
 * shared repository, and the cached object is dropped whenever its id changes. Atualiza replaces
 * the state from a DTO. BaixaEstoques then builds outflows priced from the current stock balances,
 * and Contabiliza turns those outflows into an entry whose debits add up to its single credit.
 * Items subscribe to the inventory's PropertyChanged so that a new repository reaches them.
 */
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Estoques;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Domain.Racoes
{
    public class InventarioDeRacoesEmGranjaBO : BasicBO
    {
        #region Campos
        private int idGranja;
        private int idLocalDeArmazenagem;
        private GranjaBO granja;
        private LocalDeArmazenagemBO localDeArmazenagem;
        private int idAnoAgricola;
        private int ano;
        private int mes;
        #endregion

        #region Propriedades

        public int IdGranja
        {
            get { return idGranja; }
            set
            {
                // Assigning the same id is a no-op, so the cached Granja survives. A new id clears
                // the cache and notifies Granja, so the next read reloads the farm for the new id.
                if (idGranja == value) return;
                idGranja = value;
                granja = null;
                OnPropertyChanged(() => Granja);
                OnPropertyChanged(() => IdGranja);
            }
        }

        public int IdLocalDeArmazenagem
        {
            get { return idLocalDeArmazenagem; }
            set
            {
                if (idLocalDeArmazenagem == value) return;
                idLocalDeArmazenagem = value;
                localDeArmazenagem = null;
                OnPropertyChanged(() => LocalDeArmazenagem);
                OnPropertyChanged(() => IdLocalDeArmazenagem);
            }
        }

        public int IdAnoAgricola
        {
            get { return idAnoAgricola; }
            set { if (idAnoAgricola == value) return; idAnoAgricola = value; OnPropertyChanged(() => IdAnoAgricola); }
        }

        public int Ano
        {
            get { return ano; }
            // Ano and Mes feed DataInicial, DataFinal and DescricaoDoMesEAno, so changing either
            // one also notifies those derived properties.
            set { if (ano == value) return; ano = value; OnPropertyChanged(() => DataInicial); OnPropertyChanged(() => DataFinal); OnPropertyChanged(() => DescricaoDoMesEAno); OnPropertyChanged(() => Ano); }
        }

        public int Mes
        {
            get { return mes; }
            set { if (mes == value) return; mes = value; OnPropertyChanged(() => DataInicial); OnPropertyChanged(() => DataFinal); OnPropertyChanged(() => DescricaoDoMesEAno); OnPropertyChanged(() => Mes); }
        }

        public GranjaBO Granja
        {
            get
            {
                // The lookup runs only when the cache is empty. The getter throws instead of
                // returning null when there is no repository or the farm is not found. The loaded
                // farm gets the same repository so that its own lazy properties work.
                if (granja != null) return granja;
                if (repositorio == null) throw new Exception("Falha ao obter o repositório de granjas!");
                granja = repositorio.Granjas.ConsultaGranja(idGranja);
                if (granja == null) throw new Exception($"Granja {idGranja} não encontrada!");
                granja.Repositorio = repositorio;
                return granja;
            }
        }

        public LocalDeArmazenagemBO LocalDeArmazenagem
        {
            get
            {
                // Same lazy-load pattern as Granja; IdLocalDeArmazenagem clears this cache.
                if (localDeArmazenagem != null) return localDeArmazenagem;
                if (repositorio == null) throw new Exception("Falha ao obter o repositório de locais de armazenagem!");
                localDeArmazenagem = repositorio.LocaisDeArmazenagem.Consulta(idLocalDeArmazenagem);
                if (localDeArmazenagem == null) throw new Exception($"Local de armazenagem {idLocalDeArmazenagem} não encontrado!");
                localDeArmazenagem.Repositorio = repositorio;
                return localDeArmazenagem;
            }
        }

        #region Calculadas

        /// <summary>
        /// Throws ArgumentOutOfRangeException while Mes or Ano is still outside the valid DateTime
        /// range, for example Mes 0 before it has been set.
        /// </summary>
        public DateTime DataInicial => new DateTime(Ano, Mes, 1);

        /// <summary>
        /// Serves as the reference date for both the stock outflows and the accounting entry.
        /// </summary>
        public DateTime DataFinal => MyDate.UltimoDiaDoMes(Mes, Ano);

        public List<int> IdsItensDeEstoque => Itens.Select(i => i.IdItemDeEstoque).ToList();

        /// <summary>
        /// Mes 3 renders as "03". Ano keeps all its digits and is padded to at least two.
        /// </summary>
        public string DescricaoDoMesEAno => $"{Mes:00}/{Ano:##00}";

        #endregion Calculadas

        public List<Item> Itens { get; } = new List<Item>();
        #endregion

        #region Métodos

        /// <summary>
        /// The item receives the current repository and is subscribed to this inventory's
        /// PropertyChanged, so a later repository change reaches it through InventarioChanged.
        /// There is no duplicate check: adding the same item twice lists it twice and subscribes it
        /// twice.
        /// </summary>
        public void AdicionaItem(Item item)
        {
            item.Repositorio = repositorio;
            this.PropertyChanged += item.InventarioChanged;
            Itens.Add(item);
        }

        public void AdicionaItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens) AdicionaItem(item);
        }

        public void RemoveItem(Item item)
        {
            // Unsubscribes before removing, so a removed item stops following this inventory's
            // repository. Removing an item that is not in the list only unsubscribes it.
            this.PropertyChanged -= item.InventarioChanged;
            Itens.Remove(item);
        }

        public void RemoveItens(IEnumerable<Item> itens)
        {
            foreach (var item in itens) RemoveItem(item);
        }

        public void Valida()
        {
            var erros = new StringBuilder();

            // Looks up the agricultural year through the repository and throws at once if it is
            // inactive.
            if (!repositorio.AnosAgricolas.Consulta(IdAnoAgricola).Ativo)
                throw new Exception("Ano agrícola inativo!");

            if (erros.Length > 0) throw new Exception(erros.ToString());
        }

        public void Atualiza(InventarioDeRacoesEmGranjaDTO inventarioDTO)
        {
            Ano = inventarioDTO.Ano;
            IdAnoAgricola = inventarioDTO.IdAnoAgricola;
            IdGranja = inventarioDTO.IdGranja;
            IdLocalDeArmazenagem = inventarioDTO.IdLocalDeArmazenagem;
            Mes = inventarioDTO.Mes;
            TimeStamp = inventarioDTO.TimeStamp;

            // The list is copied first because RemoveItens modifies Itens while it loops.
            // Iterating Itens directly would throw InvalidOperationException.
            RemoveItens(Itens.ToList());
            
            foreach (var itemDTO in inventarioDTO.Itens)
            {
                // DTO items supply only the consumption and the stock item id. AdicionaItem
                // attaches the repository and the change subscription.
                var item = new Item
                {
                    Consumo = itemDTO.Consumo,
                    IdItemDeEstoque = itemDTO.IdItemDeEstoque,
                };
                AdicionaItem(item);
            }
        }

        public List<MovimentoDeEstoqueBO> BaixaEstoques()
        {
            List<MovimentoDeEstoqueBO> movimentosDeEstoque = new List<MovimentoDeEstoqueBO>();

            // Fetches the current balances for this location and every item in one call, keyed by
            // item id. ToDictionary throws if the result repeats an IdItem.
            var saldosDeEstoque = repositorio.SaldosDeEstoque.ListaSaldosAtuais(IdLocalDeArmazenagem, IdsItensDeEstoque)
                                                             .ToDictionary(i => i.IdItem);

            foreach (var item in Itens)
            {
                // An item with zero consumption produces no outflow. Any other value, negative
                // included, goes through.
                if (item.Consumo == 0) continue;

                // An item with no balance gets a default SaldoDeEstoqueBO, so its cost and value
                // come from that object's defaults.
                SaldoDeEstoqueBO saldoDeUmItem = saldosDeEstoque.ContainsKey(item.IdItemDeEstoque) ? saldosDeEstoque[item.IdItemDeEstoque] : new SaldoDeEstoqueBO();

                // Valor uses the balance's own value when the consumption equals the whole
                // quantity, so the stock is zeroed without rounding residue. Otherwise it is
                // consumption times average cost, rounded to 2 decimals. Example: a balance of 100
                // worth 333.33 at average cost 3.3333 gives 333.33 for consuming 100, and
                // round(133.332) = 133.33 for consuming 40. Historico reads ItemDeEstoque and
                // Granja, which may trigger lazy loads that throw.
                var movimento = new MovimentoDeEstoqueBO
                {
                    CustoMedio = saldoDeUmItem.CustoMedio,
                    DataEHora = DateTime.Now,
                    DataReferencia = DataFinal,
                    Historico = $"Consumo de {item.Consumo:#,##0.##} kg de {item.ItemDeEstoque.Nome} em {Granja.Nome} no mês {DescricaoDoMesEAno}",
                    IdItem = item.IdItemDeEstoque,
                    IdLocal = IdLocalDeArmazenagem,
                    IdOrigem = Id,
                    IdUnidadeDeMedida = item.ItemDeEstoque.IdUnidade,
                    IdUnidadeDeVolume = item.ItemDeEstoque.IdUnidade,
                    IdUsuario = repositorio.Usuarios.ConsultaUsuarioDaSessao().Id,
                    Multiplo = 1,
                    Natureza = "SAIDA",
                    NumeroDeVolumes = 1,
                    NumeroDocumento = $"Inventário {Id}",
                    Origem = "ConsumoDeRacao",
                    Quantidade = item.Consumo,
                    Valor = item.Consumo == saldoDeUmItem.Quantidade ? saldoDeUmItem.Valor : Math.Round(item.Consumo * saldoDeUmItem.CustoMedio, 2),
                    Repositorio = repositorio
                };

                movimentosDeEstoque.Add(movimento);
            }

            return movimentosDeEstoque;
        }

        /// <summary>
        /// Expects the outflows returned by BaixaEstoques for this inventory. The parametrized farm
        /// feed stock account must exist, or this throws before anything is built.
        /// </summary>
        public LancamentoContabilBO Contabiliza(List<MovimentoDeEstoqueBO> baixasDeEstoque)
        {
            ContaContabilBO contaContabil = repositorio.ContasContabeis.ConsultaContaParametrizada("RACOES_CONTA_ESTOQUE_GRANJA");
            if (contaContabil == null) throw new Exception("Conta contábil de estoque de rações nas granjas não parametrizada. Utilize a tela de parâmetros do sistema do menu de administração para definir!");

            // The entry's Valor is the sum of the outflow values, the same amount as the final
            // credit.
            LancamentoContabilBO lancamento = new LancamentoContabilBO
            {
                DataReferencia = DataFinal,
                Historico = "Consumo de rações e concentrados em " + Granja.Nome + " no mês " + DescricaoDoMesEAno,
                IdAnoAgricola = IdAnoAgricola,
                IdEmpresa = LocalDeArmazenagem.IdEmpresa,
                IdOrigem = Id,
                NumeroDocumento = $"Inventário {Id}",
                Origem = "ConsumoDeRacao",
                Valor = baixasDeEstoque.Sum(c => c.Valor),
                Repositorio = repositorio
            };

            LancamentoContabilBO.Partida partida;

            foreach (var movimento in baixasDeEstoque)
            {
                // Each outflow's stock group must have a cost/expense account, otherwise this
                // throws naming the group. Debits go to the farm's main cost center and its
                // business unit, and IdUnidade.Value throws if that unit is unset.
                if (!movimento.ItemDeEstoque.GrupoDeEstoque.IdCustoDespesa.HasValue)
                    throw new Exception("Conta de custos do grupo " + movimento.ItemDeEstoque.GrupoDeEstoque.Nome + " não parametrizada!");

                partida = new LancamentoContabilBO.Partida
                {
                    IdCentroDeCustos = Granja.CentroDeCustosPrincipal.Id,
                    IdContaContabil = movimento.ItemDeEstoque.GrupoDeEstoque.IdCustoDespesa.Value,
                    IdUnidadeDeNegocios = Granja.CentroDeCustosPrincipal.IdUnidade.Value,
                    Quantidade = movimento.Quantidade,
                    ValorDebito = movimento.Valor
                };

                lancamento.AdicionaPartida(partida);
            }

            // A single credit to the stock account, equal to the sum of all the debits above.
            partida = new LancamentoContabilBO.Partida
            {
                IdContaContabil = contaContabil.Id,
                ValorCredito = baixasDeEstoque.Sum(c => c.Valor)
            };


            lancamento.AdicionaPartida(partida);
            lancamento.ConsolidaPartidas();
            lancamento.Valida();

            return lancamento;
        }



        #endregion

        #region SubClasses

        /// <summary>
        /// One inventory line: a stock item and the quantity consumed, in kg according to the
        /// outflow history text. Its repository follows the owning inventory through
        /// InventarioChanged.
        /// </summary>
        public class Item : BasicBO
        {
            private int idItemDeEstoque;
            private decimal consumo;
            Estoques.ItemDeEstoqueBO itemDeEstoque;

            public int IdItemDeEstoque
            {
                get { return idItemDeEstoque; }
                set
                {
                    // A new id clears the cached stock item and notifies ItemDeEstoque so that it
                    // reloads on the next read.
                    if (idItemDeEstoque == value) return;
                    idItemDeEstoque = value;
                    itemDeEstoque = null;
                    OnPropertyChanged(() => ItemDeEstoque);
                    OnPropertyChanged(() => IdItemDeEstoque);
                }
            }

            public decimal Consumo
            {
                get { return consumo; }
                set { if (consumo == value) return; consumo = value; OnPropertyChanged(() => Consumo); }
            }

            public Estoques.ItemDeEstoqueBO ItemDeEstoque
            {
                get
                {
                    // Same lazy-load pattern as the inventory's Granja: cached after the first
                    // load, and throws when there is no repository or the item is missing.
                    if (itemDeEstoque != null) return itemDeEstoque;
                    if (repositorio == null) throw new Exception("Falha ao obter o repositório de itens de estoque!");
                    itemDeEstoque = repositorio.ItensDeEstoque.Consulta(idItemDeEstoque);
                    if (itemDeEstoque == null) throw new Exception($"Item de estoque {idItemDeEstoque} não encontrado!");
                    itemDeEstoque.Repositorio = repositorio;
                    return itemDeEstoque;
                }
            }

            public void InventarioChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Only a Repositorio change matters. The item copies the sender inventory's
                // repository so its later lazy loads use the same one.
                if(e.PropertyName == "Repositorio")
                {
                    repositorio = (sender as InventarioDeRacoesEmGranjaBO).Repositorio;
                }
            }
        }
        #endregion
    }
}
