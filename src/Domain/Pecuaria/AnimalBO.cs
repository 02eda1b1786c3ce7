/*
 * Represents one animal of the herd: its identification codes, category, origin and breed id, each
 * held in a property that raises change notifications. The breed is looked up lazily from the
 * repository, and the movement history is rebuilt from it on every read. Atualiza copies an
 * AnimalDTO into the properties and Valida checks the required fields. ExcluiMovimento removes one
 * movement subject to an ordering rule, and ReatribuiCodigoSeNecessario renumbers the animal when
 * a new code arrives. Setters of fields shown in the movements summary also raise a change for
 * Movimentos, so bound views refresh it.
 */
using hi = Constants.HumanInterfaces.Animal;
namespace Domain.Pecuaria
{
    using DataTransfer.DTO;
    using System;
    using System.Linq;
    using System.Text;

    public class AnimalBO : BasicBO
    {
        /// <summary>
        /// Breed id; changing it discards the cached raca so the next Raca read queries the
        /// repository again.
        /// </summary>
        private int idRaca;
        /// <summary>
        /// Cached breed loaded on demand by Raca; null means not loaded yet.
        /// </summary>
        private RacaAnimalBO raca;
        private string codigo;
        private string codigo2;
        private string codigo3;
        private string categoria;
        private string procedencia;
        private string codigoAntigo;

        public string Codigo
        {
            get
            {
                return this.codigo;
            }

            set
            {
                // Ordinal comparison: only an exact character change raises notifications, and
                // assigning the same value does nothing.
                if (string.Equals(this.codigo, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.codigo = value;
                // Movimentos embeds the code, so its notification is raised along with the
                // property's own.
                this.OnPropertyChanged(hi.Movimentos);
                this.OnPropertyChanged(hi.Codigo);
            }
        }

        public string Codigo2
        {
            get
            {
                return this.codigo2;
            }

            set
            {
                if (string.Equals(this.codigo2, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.codigo2 = value;
                this.OnPropertyChanged(hi.Codigo2);
            }
        }

        public string Codigo3
        {
            get
            {
                return this.codigo3;
            }

            set
            {
                if (string.Equals(this.codigo3, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.codigo3 = value;
                this.OnPropertyChanged(hi.Codigo3);
            }
        }

        public string Categoria
        {
            get
            {
                return this.categoria;
            }

            set
            {
                if (string.Equals(this.categoria, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.categoria = value;
                // Category is copied into the Movimentos summary, so that property is notified as
                // well.
                this.OnPropertyChanged(hi.Movimentos);
                this.OnPropertyChanged(hi.Categoria);
            }
        }

        public int IdRaca
        {
            get
            {
                return this.idRaca;
            }

            set
            {
                if (this.idRaca == value)
                {
                    return;
                }

                this.idRaca = value;
                this.OnPropertyChanged(hi.Raca);
                this.OnPropertyChanged(hi.Movimentos);
                this.OnPropertyChanged(hi.IdRaca);
                // Clearing the cache after notifying is enough, because Raca reloads lazily on its
                // next read.
                this.raca = null;
            }
        }

        public string Procedencia
        {
            get
            {
                return this.procedencia;
            }

            set
            {
                if (string.Equals(this.procedencia, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.procedencia = value;
                this.OnPropertyChanged(hi.Movimentos);
                this.OnPropertyChanged(hi.Procedencia);
            }
        }

        public string CodigoAntigo
        {
            get
            {
                return this.codigoAntigo;
            }

            set
            {
                if (string.Equals(this.codigoAntigo, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.codigoAntigo = value;
                this.OnPropertyChanged(hi.CodigoAntigo);
            }
        }

        public RacaAnimalBO Raca
        {
            get
            {
                if (this.raca != null)
                {
                    return this.raca;
                }

                // Lazy load: a breed the repository cannot find throws instead of returning null,
                // and the loaded breed receives this animal's repository.
                this.raca = this.repositorio.RacasAnimais.Consulta(this.IdRaca);
                if (this.raca == null)
                {
                    throw new Exception(string.Format("Raça {0} não encontrada!", this.IdRaca));
                }

                this.raca.Repositorio = repositorio;
                return this.raca;
            }
        }

        public MovimentosDeAnimalDTO Movimentos
        {
            get
            {
                // Each read queries the repository for this animal's movements and builds a new
                // DTO.
                var itensDTO = repositorio.MovimentosDeAnimais.Lista(this.Id);

                // The GTA company and number come from the first item in the order Lista returns;
                // with no movements they stay null.
                var primeiroItem = itensDTO.Any() ? itensDTO.First() : null;

                // RacaDoAnimal reads Raca, so this getter throws when the breed cannot be found.
                var movimentos = new MovimentosDeAnimalDTO
                {
                    Itens = itensDTO,
                    CategoriaDoAnimal = this.Categoria,
                    CodigoDoAnimal = this.Codigo,
                    IdAnimal = this.Id,
                    NomeDaEmpresaGTA = primeiroItem?.NomeDaEmpresaGTA,
                    NumeroDaGTA = primeiroItem?.NumeroDaGTA,
                    ProcedenciaDoAnimal = this.Procedencia,
                    RacaDoAnimal = this.Raca.Nome
                };

                return movimentos;
            }
        }

        public void Atualiza(AnimalDTO animalDTO)
        {
            // Values go through the setters, so only fields whose value changed raise
            // notifications; TimeStamp is copied as given.
            this.Categoria = animalDTO.Categoria;
            this.Codigo = animalDTO.Codigo;
            this.Codigo2 = animalDTO.Codigo2;
            this.Codigo3 = animalDTO.Codigo3;
            this.CodigoAntigo = animalDTO.CodigoAntigo;
            this.IdRaca = animalDTO.IdRaca;
            this.Procedencia = animalDTO.Procedencia;
            this.TimeStamp = animalDTO.TimeStamp;
        }

        public void Valida()
        {
            // Every missing-field message is collected, one per line, and all are thrown together
            // in one exception; IdRaca 0 counts as no breed.
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(this.Codigo))
            {
                sb.AppendLine("Identificação não informada!");
            }

            if (string.IsNullOrEmpty(this.Categoria))
            {
                sb.AppendLine("Categoria não informada!");
            }

            if (this.IdRaca == 0)
            {
                sb.AppendLine("Raça não informada!");
            }

            if (sb.Length > 0)
            {
                throw new Exception(sb.ToString());
            }
        }

        public void ExcluiMovimento(int idMovimento)
        {
            var movimentosDeAnimal = this.Movimentos;
            var movimento = movimentosDeAnimal.Itens.FirstOrDefault(m => m.IdMovimento == idMovimento);
            if (movimento == null)
            {
                throw new Exception(string.Format("O animal {0} não consta no movimento {1} ou o movimento {2} não existe!", this.Id, idMovimento, idMovimento));
            }

            // An entry cannot be removed while a later exit exists, meaning an exit dated on or
            // after the entry and with a higher movement id. Example: entry id 5 on day 10 and
            // exit id 7 on day 12 blocks deleting 5, but an exit with id 3 on day 10 does not.
            if (movimento.IsEntrada && movimentosDeAnimal.Itens.Where(m => m.IsSaida && m.Data >= movimento.Data && m.IdMovimento > idMovimento).Any())
            {
                throw new Exception("Operação não permitida devido à existência de movimentos de saída subsequentes!");
            }

            // The movement is deleted in the repository first; removing it from the list only
            // updates the DTO fetched above.
            this.repositorio.MovimentosDeAnimais.Exclui(this.Id, idMovimento);

            movimentosDeAnimal.Itens.Remove(movimento);
        }

        /// <summary>
        /// Returns true only when it changed the codes. Example with CodigoAntigo "A1" and Codigo
        /// "B2": ("A1","B2") returns false, ("A1","C3") throws, and ("X9","C3") moves "B2" into
        /// CodigoAntigo and sets Codigo to "C3".
        /// </summary>
        public bool ReatribuiCodigoSeNecessario(string codigoAntigo, string novoCodigo)
        {
            if (string.IsNullOrEmpty(codigoAntigo))
            {
                // A null or empty old code from the caller means there is nothing to reassign.
                return false;
            }

            // Se os códigos são idênticos, não é necessário
            if (codigoAntigo == this.CodigoAntigo && novoCodigo == this.Codigo)
            {
                return false;
            }

            // Se o código antigo é igual ao código antigo já importado, então não altera
            if (codigoAntigo == this.CodigoAntigo && novoCodigo != this.Codigo)
            {
                throw new Exception("Animal " + this.Codigo + " já sofreu uma reatribuição de código!");
            }

            // Reatribui
            this.CodigoAntigo = Codigo;
            // The current Codigo, not the codigoAntigo argument, became CodigoAntigo just above,
            // before Codigo takes the new value.
            this.Codigo = novoCodigo;

            return true;
        }
    }
}
