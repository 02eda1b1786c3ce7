/*
 * Records one feed-consumption event at a livestock site: a reference date, the storage location
 * the feed leaves, head counts for seven animal categories, and one Item per stock item with a
 * per-head amount for each category. Item.ConsumoTotal multiplies each per-head amount by the
 * owner's head count, rounds each product to whole units and sums them, so an item computes a
 * total only after IncluiItem links it to this object. Atualiza rebuilds the header and items from
 * a DTO, reusing existing Item objects by stock item id. BaixaEstoques turns each non-zero item
 * into an outgoing stock movement priced at current average cost, and Contabiliza takes those
 * movements to build a ledger entry with cost debits and stock credits. Locations, stock items and
 * the agricultural year are all looked up through the shared repository.
 */
using hi = Constants.HumanInterfaces.ConsumoDeRacoesDaPecuaria;
namespace Domain.Pecuaria
{
    using Domain.ContabilidadeGerencial;
    using Domain.Estoques;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ConsumoDeRacoesDaPecuariaBO : BasicBO
    {
        private int idLocalDePecuaria;
        private int idLocalDeArmazenagem;
        /// <summary>
        /// Cached site and storage location, loaded lazily; changing the matching id clears the
        /// cache.
        /// </summary>
        private LocalDePecuariaBO localDePecuaria;
        private LocalDeArmazenagemBO localDeArmazenagem;
        private DateTime dataDeReferencia;
        /// <summary>
        /// Head counts per category; each Item's ConsumoTotal multiplies its per-head amounts by
        /// these.
        /// </summary>
        private int numeroDeBezerros;
        private int numeroDeBezerras;
        private int numeroDeNovilhos;
        private int numeroDeNovilhas;
        private int numeroDeBois;
        private int numeroDeVacas;
        private int numeroDeTouros;

        public override int Id
        {
            get
            {
                return base.Id;
            }
        }

        /// <summary>
        /// Hides the base Repositorio so that assigning a repository also passes it to every
        /// current item; items added later get it from IncluiItem.
        /// </summary>
        public new Domain.interfaces.IRepositorio Repositorio
        {
            get
            {
                return base.Repositorio;
            }
            set
            {
                // Assigning the same repository does nothing, so items are not reassigned and no
                // notifications are raised.
                if (object.Equals(this.Repositorio, value))
                {
                    return;
                }

                base.Repositorio = value;

                foreach (var i in this.Itens)
                {
                    i.Repositorio = base.Repositorio;
                }


                this.OnPropertyChanged(hi.LocalDePecuaria);
                this.OnPropertyChanged(hi.Repositorio);
            }
        }

        public DateTime DataDeReferencia
        {
            get
            {
                return this.dataDeReferencia;
            }

            set
            {
                if (DateTime.Equals(this.dataDeReferencia, value))
                {
                    return;
                }

                this.dataDeReferencia = value;
                this.OnPropertyChanged(hi.DataDeReferencia);
            }
        }

        /// <summary>
        /// Within this class every item is added through IncluiItem, which sets its owner; an item
        /// placed in the list directly has no owner and reports a ConsumoTotal of 0.
        /// </summary>
        public List<Item> Itens { get; } = new List<Item>();

        public int IdLocalDePecuaria
        {
            get
            {
                return this.idLocalDePecuaria;
            }

            set
            {
                if (this.idLocalDePecuaria == value)
                {
                    return;
                }

                this.idLocalDePecuaria = value;
                this.OnPropertyChanged(hi.LocalDePecuaria);
                this.OnPropertyChanged(hi.IdLocalDePecuaria);
                // Drops the cached site so LocalDePecuaria loads the new id on its next read.
                this.localDePecuaria = null;
            }
        }

        public int IdLocalDeArmazenagem
        {
            get
            {
                return this.idLocalDeArmazenagem;
            }

            set
            {
                if (this.idLocalDeArmazenagem == value)
                {
                    return;
                }

                this.idLocalDeArmazenagem = value;
                this.OnPropertyChanged(hi.LocalDeArmazenagem);
                this.OnPropertyChanged(hi.IdLocalDeArmazenagem);
                // Drops the cached storage location so LocalDeArmazenagem loads the new id on its
                // next read.
                this.localDeArmazenagem = null;
            }
        }

        public int NumeroDeBezerros
        {
            get
            {
                return this.numeroDeBezerros;
            }

            set
            {
                if (this.numeroDeBezerros == value)
                {
                    return;
                }

                this.numeroDeBezerros = value;
                this.OnPropertyChanged(hi.NumeroDeBezerros);
            }
        }

        public int NumeroDeBezerras
        {
            get
            {
                return this.numeroDeBezerras;
            }

            set
            {
                if (this.numeroDeBezerras == value)
                {
                    return;
                }

                this.numeroDeBezerras = value;
                this.OnPropertyChanged(hi.NumeroDeBezerras);
            }
        }

        public int NumeroDeNovilhos
        {
            get
            {
                return this.numeroDeNovilhos;
            }

            set
            {
                if (this.numeroDeNovilhos == value)
                {
                    return;
                }

                this.numeroDeNovilhos = value;
                this.OnPropertyChanged(hi.NumeroDeNovilhos);
            }
        }

        public int NumeroDeNovilhas
        {
            get
            {
                return this.numeroDeNovilhas;
            }

            set
            {
                if (this.numeroDeNovilhas == value)
                {
                    return;
                }

                this.numeroDeNovilhas = value;
                this.OnPropertyChanged(hi.NumeroDeNovilhas);
            }
        }

        public int NumeroDeBois
        {
            get
            {
                return this.numeroDeBois;
            }

            set
            {
                if (this.numeroDeBois == value)
                {
                    return;
                }

                this.numeroDeBois = value;
                this.OnPropertyChanged(hi.NumeroDeBois);
            }
        }

        public int NumeroDeVacas
        {
            get
            {
                return this.numeroDeVacas;
            }

            set
            {
                if (this.numeroDeVacas == value)
                {
                    return;
                }

                this.numeroDeVacas = value;
                this.OnPropertyChanged(hi.NumeroDeVacas);
            }
        }

        public int NumeroDeTouros
        {
            get
            {
                return this.numeroDeTouros;
            }

            set
            {
                if (this.numeroDeTouros == value)
                {
                    return;
                }

                this.numeroDeTouros = value;
                this.OnPropertyChanged(hi.NumeroDeTouros);
            }
        }

        public LocalDePecuariaBO LocalDePecuaria
        {
            get
            {
                if (this.localDePecuaria != null)
                {
                    return this.localDePecuaria;
                }

                // Loaded once and cached; an id the repository cannot find throws, and the loaded
                // site receives this object's repository.
                this.localDePecuaria = this.repositorio.LocaisDePecuaria.Consulta(this.idLocalDePecuaria);
                if (this.localDePecuaria == null)
                {
                    throw new Exception(string.Format("Local de pecuária {0} não encontrado!", this.idLocalDePecuaria));
                }

                this.localDePecuaria.Repositorio = this.Repositorio;
                return this.localDePecuaria;
            }
        }

        public LocalDeArmazenagemBO LocalDeArmazenagem
        {
            get
            {
                if (this.localDeArmazenagem != null)
                {
                    return this.localDeArmazenagem;
                }

                // Same lazy lookup as LocalDePecuaria; throws when the id is not found.
                this.localDeArmazenagem = this.repositorio.LocaisDeArmazenagem.Consulta(this.idLocalDeArmazenagem);

                if (this.localDeArmazenagem == null)
                {
                    throw new Exception(string.Format("Local de armazenagem {0} não encontrado!", this.idLocalDeArmazenagem));
                }

                return this.localDeArmazenagem;
            }
        }

        /// <summary>
        /// Links an item to this consumption by setting its IdConsumoDeRacoes, repository and
        /// owner. The owner link is what lets ConsumoTotal and criaMovimentoDeEstoque read the head
        /// counts, storage location and date. The Id is copied at the moment of the call.
        /// </summary>
        public void IncluiItem(Item item)
        {
            this.Itens.Add(item);
            item.IdConsumoDeRacoes = this.Id;
            item.Repositorio = this.repositorio;
            item.owner = this;
        }

        public void Atualiza(DataTransfer.DTO.ConsumoDeRacoesDaPecuariaDTO consumoDTO)
        {
            // Header values are set first, so the items linked below compute ConsumoTotal from the
            // new head counts.
            this.DataDeReferencia = consumoDTO.DataDeReferencia;
            this.IdLocalDeArmazenagem = consumoDTO.IdLocalDeArmazenagem;
            this.IdLocalDePecuaria = consumoDTO.IdLocalDePecuaria;
            this.NumeroDeBezerros = consumoDTO.NumeroDeBezerros;
            this.NumeroDeBezerras = consumoDTO.NumeroDeBezerras;
            this.NumeroDeNovilhos = consumoDTO.NumeroDeNovilhos;
            this.NumeroDeNovilhas = consumoDTO.NumeroDeNovilhas;
            this.NumeroDeBois = consumoDTO.NumeroDeBois;
            this.NumeroDeVacas = consumoDTO.NumeroDeVacas;
            this.NumeroDeTouros = consumoDTO.NumeroDeTouros;

            // Existing items are indexed by stock item id so the object for a given stock item is
            // reused rather than recreated; ToDictionary throws if two current items share a stock
            // item id.
            var itensPorIdItemDeEstoque = this.Itens.ToDictionary(i => i.IdItemDeEstoque);

            // The list is emptied and refilled from the DTO, so items missing from the DTO are
            // dropped.
            this.Itens.Clear();

            foreach (var item in consumoDTO.Itens)
            {
                // DTO entries whose total is zero are skipped, so they are not kept at all.
                if (item.ConsumoTotal == 0)
                {
                    continue;
                }

                // A reused item keeps its object identity and its cached ItemDeEstoque; a new one
                // starts with default values.
                var consumo = itensPorIdItemDeEstoque.ContainsKey(item.IdItemDeEstoque) ?
                    itensPorIdItemDeEstoque[item.IdItemDeEstoque] : new Item();

                consumo.IdItemDeEstoque = item.IdItemDeEstoque;

                consumo.ConsumoPorBezerro = item.ConsumoPorBezerro;
                consumo.ConsumoPorBezerra = item.ConsumoPorBezerra;
                consumo.ConsumoPorNovilho = item.ConsumoPorNovilho;
                consumo.ConsumoPorNovilha = item.ConsumoPorNovilha;
                consumo.ConsumoPorBoi = item.ConsumoPorBoi;
                consumo.ConsumoPorVaca = item.ConsumoPorVaca;
                consumo.ConsumoPorTouro = item.ConsumoPorTouro;

                // Adding the item again sets its owner, repository and IdConsumoDeRacoes.
                this.IncluiItem(consumo);
            }
        }

        /// <summary>
        /// Builds one outgoing stock movement per item with a non-zero ConsumoTotal, without saving
        /// any; Contabiliza expects this kind of list, with one movement per stock item.
        /// </summary>
        public List<MovimentoDeEstoqueBO> BaixaEstoques(int idUsuario)
        {
            var retorno = new List<Estoques.MovimentoDeEstoqueBO>();

            foreach (var item in this.Itens)
            {
                if (item.ConsumoTotal == 0)
                {
                    continue;
                }

                retorno.Add(item.criaMovimentoDeEstoque(idUsuario));
            }

            return retorno;
        }

        public LancamentoContabilBO Contabiliza(IEnumerable<MovimentoDeEstoqueBO> movimentosDeEstoque)
        {
            // Movements are keyed by IdItem to match each item's IdItemDeEstoque; two movements
            // for the same item make ToDictionary throw.
            var movimentosPorIdItem = movimentosDeEstoque.ToDictionary(m => m.IdItem);

            // The agricultural year containing the reference date must exist and be active,
            // otherwise the entry is refused with an exception.
            var anoAgricola = this.repositorio.AnosAgricolas.Consulta(this.DataDeReferencia);
            if (anoAgricola == null)
            {
                throw new Exception(string.Format("Ano que contém {0:dd/MM/yyyy} não cadastrado!", this.DataDeReferencia));
            }
            
            anoAgricola.Repositorio = this.repositorio;
            if (!anoAgricola.Ativo)
            {
                throw new Exception("O ano " + anoAgricola.AnoFormatado + " está encerrado!");
            }

            // In the header, the quantity is the sum of ConsumoTotal over all items (zero totals
            // add nothing), the value is the sum of the movement values, and the company is the
            // storage location's. Example: items of 29 and 40 priced 34.80 and 50.00 give
            // QuantidadeTotal 69 and Valor 84.80.
            var retorno = new ContabilidadeGerencial.LancamentoContabilBO
            {
                Repositorio = this.repositorio,
                DataReferencia = this.DataDeReferencia,
                Historico = string.Format("CONSUMO DE {0} KG DE RAÇÕES E CONCENTRADOS EM {1}", this.Itens.Sum(i => i.ConsumoTotal), this.LocalDePecuaria.Nome),
                IdAnoAgricola = anoAgricola.Id,
                IdEmpresa = this.LocalDeArmazenagem.IdEmpresa,
                IdOrigem = this.Id,
                NumeroDocumento = this.Id.ToString(),
                Origem = "Consumo de rações da pecuária",
                QuantidadeTotal = this.Itens.Sum(i => i.ConsumoTotal),
                Valor = movimentosDeEstoque.Sum(m=>m.Valor)
            };

            // First pass: one debit per non-zero item to the cost account of its stock group,
            // charged to the site's cost center and business unit, for the value of its movement.
            foreach (var item in this.Itens.Where(i => i.ConsumoTotal != 0))
            {
                // Each non-zero item needs a matching movement, and its stock group needs a cost
                // account; either gap throws before any credit is added.
                if (!movimentosPorIdItem.ContainsKey(item.IdItemDeEstoque))
                {
                    throw new Exception("Movimento de estoque não encontrado!");
                }

                if (!item.ItemDeEstoque.GrupoDeEstoque.IdCustoDespesa.HasValue)
                {
                    throw new Exception("Conta de custo não definida para o grupo de estoque " + item.ItemDeEstoque.GrupoDeEstoque.Nome + "!");
                }

                var partida = new LancamentoContabilBO.Partida
                {
                    Historico = item.ItemDeEstoque.Nome,
                    IdCentroDeCustos = this.LocalDePecuaria.CentroDeCusto.Id,
                    IdContaContabil = item.ItemDeEstoque.GrupoDeEstoque.IdCustoDespesa.Value,
                    IdUnidadeDeNegocios = this.LocalDePecuaria.CentroDeCusto.IdUnidade,
                    Quantidade = item.ConsumoTotal,
                    ValorDebito = movimentosPorIdItem[item.IdItemDeEstoque].Valor
                };

                retorno.AdicionaPartida(partida);
            }

            // Second pass: one credit per item to the stock group's own account, using the same
            // movement value as that item's debit.
            foreach (var item in this.Itens.Where(i => i.ConsumoTotal != 0))
            {
                var partida = new LancamentoContabilBO.Partida
                {
                    Historico = item.ItemDeEstoque.Nome,
                    IdContaContabil = item.ItemDeEstoque.GrupoDeEstoque.IdContaContabil,
                    Quantidade = item.ConsumoTotal,
                    ValorCredito = movimentosPorIdItem[item.IdItemDeEstoque].Valor
                };

                retorno.AdicionaPartida(partida);
            }

            // ConsolidaPartidas runs only after all debits and credits have been added, and Valida
            // is then applied to the finished entry.
            retorno.ConsolidaPartidas();
            retorno.Valida();
            return retorno;
        }

        /// <summary>
        /// Consumption of one stock item within a feed event, given as per-head amounts; its total
        /// and its stock movement depend on the owner set by IncluiItem.
        /// </summary>
        public class Item : BasicBO
        {
            /// <summary>
            /// Back-reference to the owning consumption, exposed through owner.
            /// </summary>
            private ConsumoDeRacoesDaPecuariaBO consumoPai;
            private int idItemDeEstoque;
            private Estoques.ItemDeEstoqueBO itemDeEstoque;
            private int idConsumoDeRacoes;
            private decimal consumoPorBezerro;
            private decimal consumoPorBezerra;
            private decimal consumoPorNovilho;
            private decimal consumoPorNovilha;
            private decimal consumoPorBoi;
            private decimal consumoPorVaca;
            private decimal consumoPorTouro;

            protected internal ConsumoDeRacoesDaPecuariaBO owner
            {
                get
                {
                    return this.consumoPai;
                }
                set
                {
                    if (object.Equals(this.consumoPai, value))
                    {
                        return;
                    }

                    this.consumoPai = value;
                    // The total is computed from the owner's head counts, so changing the owner
                    // also notifies ConsumoTotal.
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.owner);
                }
            }

            public int IdConsumoDeRacoes
            {
                get
                {
                    return this.idConsumoDeRacoes;
                }

                set
                {
                    if (this.idConsumoDeRacoes == value)
                    {
                        return;
                    }

                    this.idConsumoDeRacoes = value;
                    this.OnPropertyChanged(hi.IdConsumoDeRacoes);
                }
            }

            public int IdItemDeEstoque
            {
                get
                {
                    return this.idItemDeEstoque;
                }

                set
                {
                    if (this.idItemDeEstoque == value)
                    {
                        return;
                    }

                    this.idItemDeEstoque = value;
                    this.OnPropertyChanged(hi.ItemDeEstoque);
                    this.OnPropertyChanged(hi.IdItemDeEstoque);
                    // Clears the cached stock item so ItemDeEstoque reloads for the new id.
                    this.itemDeEstoque = null;
                }
            }

            public decimal ConsumoPorBezerro
            {
                get
                {
                    return this.consumoPorBezerro;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorBezerro, value))
                    {
                        return;
                    }

                    this.consumoPorBezerro = value;
                    // Any per-head change can alter the total, so ConsumoTotal is notified along
                    // with the field.
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorBezerro);
                }
            }

            public decimal ConsumoPorBezerra
            {
                get
                {
                    return this.consumoPorBezerra;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorBezerra, value))
                    {
                        return;
                    }

                    this.consumoPorBezerra = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorBezerra);
                }
            }

            public decimal ConsumoPorNovilho
            {
                get
                {
                    return this.consumoPorNovilho;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorNovilho, value))
                    {
                        return;
                    }

                    this.consumoPorNovilho = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorNovilho);
                }
            }

            public decimal ConsumoPorNovilha
            {
                get
                {
                    return this.consumoPorNovilha;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorNovilha, value))
                    {
                        return;
                    }

                    this.consumoPorNovilha = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorNovilha);
                }
            }

            public decimal ConsumoPorBoi
            {
                get
                {
                    return this.consumoPorBoi;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorBoi, value))
                    {
                        return;
                    }

                    this.consumoPorBoi = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorBoi);
                }
            }

            public decimal ConsumoPorVaca
            {
                get
                {
                    return this.consumoPorVaca;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorVaca, value))
                    {
                        return;
                    }

                    this.consumoPorVaca = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorVaca);
                }
            }

            public decimal ConsumoPorTouro
            {
                get
                {
                    return this.consumoPorTouro;
                }

                set
                {
                    if (decimal.Equals(this.consumoPorTouro, value))
                    {
                        return;
                    }

                    this.consumoPorTouro = value;
                    this.OnPropertyChanged(hi.ConsumoTotal);
                    this.OnPropertyChanged(hi.ConsumoPorTouro);
                }
            }

            public int ConsumoTotal
            {
                get
                {
                    // Without an owner the total is 0. Each category's product is rounded to zero
                    // decimals using Decimal.Round's default to-even rule for midpoints, cast to
                    // int, and then summed. Example: ConsumoPorBoi 2.5 with 10 bois gives 25 and
                    // ConsumoPorVaca 1.25 with 3 vacas gives 3.75, rounded to 4, for a total of
                    // 29; 0.5 with 5 head gives 2.5, which rounds to 2.
                    if (owner == null)
                        return 0;

                    int valorBezerros = (int)Decimal.Round(this.ConsumoPorBezerro * this.owner.NumeroDeBezerros, 0);

                    int valorBezerras = (int)Decimal.Round(this.ConsumoPorBezerra * this.owner.NumeroDeBezerras, 0);

                    int valorNovilhos = (int)Decimal.Round(this.ConsumoPorNovilho * this.owner.NumeroDeNovilhos, 0);

                    int valorNovilhas = (int)Decimal.Round(this.ConsumoPorNovilha * this.owner.NumeroDeNovilhas, 0);

                    int valorBois = (int)Decimal.Round(this.ConsumoPorBoi * this.owner.NumeroDeBois, 0);

                    int valorVacas = (int)Decimal.Round(this.ConsumoPorVaca * this.owner.NumeroDeVacas, 0);

                    int valorTouros = (int)Decimal.Round(this.ConsumoPorTouro * this.owner.NumeroDeTouros, 0);

                    return valorBezerros + valorBezerras + valorNovilhos + valorNovilhas + valorBois + valorVacas + valorTouros;
                }
            }

            public ItemDeEstoqueBO ItemDeEstoque
            {
                get
                {
                    // Loaded once per id; an id that is not found throws, and the loaded stock
                    // item receives this item's repository.
                    if (itemDeEstoque != null)
                    {
                        return itemDeEstoque;
                    }

                    this.itemDeEstoque = repositorio.ItensDeEstoque.Consulta(this.idItemDeEstoque);
                    if (itemDeEstoque == null)
                    {
                        throw new Exception(string.Format("Item de estoque {0} não encontrado!", this.IdItemDeEstoque));
                    }


                    itemDeEstoque.Repositorio = this.Repositorio;
                    return itemDeEstoque;
                }
            }

            /// <summary>
            /// Builds a SAIDA stock movement for this item. It needs owner, because it reads the
            /// owner's storage location, date, site and id.
            /// </summary>
            protected internal MovimentoDeEstoqueBO criaMovimentoDeEstoque(int idUsuario)
            {
                var mov = new MovimentoDeEstoqueBO();

                // The current balance for this stock item at the owner's storage location supplies
                // the average cost.
                var saldoDeEstoque = this.repositorio.SaldosDeEstoque.ConsultaSaldoAtual(owner.IdLocalDeArmazenagem, this.IdItemDeEstoque, null);

                mov.CustoMedio = saldoDeEstoque.CustoMedio;
                // DataEHora records when the movement was created, while DataReferencia carries
                // the consumption date.
                mov.DataEHora = DateTime.Now;
                mov.DataReferencia = owner.DataDeReferencia;
                mov.Historico = String.Format("CONSUMO DE {0} KG DE {1} EM {2}", this.ConsumoTotal, this.ItemDeEstoque.Nome, this.owner.LocalDePecuaria.Nome);
                mov.IdItem = this.IdItemDeEstoque;
                mov.IdLocal = this.owner.IdLocalDeArmazenagem;
                mov.IdOrigem = this.owner.Id;
                mov.IdUnidadeDeMedida = this.ItemDeEstoque.IdUnidade;
                // Both unit fields use the stock item's unit and Multiplo is 1, so the number of
                // volumes and the quantity both equal ConsumoTotal.
                mov.IdUnidadeDeVolume = this.ItemDeEstoque.IdUnidade;
                mov.IdUsuario = idUsuario;
                mov.Multiplo = 1;
                mov.Natureza = "SAIDA";
                mov.NumeroDeVolumes = this.ConsumoTotal;
                mov.NumeroDocumento = this.owner.Id.ToString();
                mov.Origem = "Consumo de rações da pecuária";
                mov.Quantidade = this.ConsumoTotal;
                // The value is average cost times the whole-unit total; for example, an average
                // cost of 1.20 and a ConsumoTotal of 29 give 34.80. Contabiliza later uses this
                // value for the item's debit and credit.
                mov.Valor = saldoDeEstoque.CustoMedio * this.ConsumoTotal;

                return mov;
            }
        }
    }
}
