/*
 * Carries a budget filter: the current selection in Filtro plus the option lists (years, harvests,
 * companies, farms, crops) it is chosen from. None of the lists are initialized, so they stay null
 * until assigned.
 */
using System.Collections.Generic;

namespace Domain.dto
{
    public class FiltroOrcamentoAgricolaDTO
    {
        public FiltroOrcamentoAgricolaDTO.FiltroDTO Filtro { get; set; }
        public List<AnoDTO> Anos { get; set; }
        public List<string> Safras { get; set; }
        public List<EmpresaDTO> Empresas { get; set; }
        public List<FazendaDTO> Fazendas { get; set; }
        public List<CulturaDTO> Culturas { get; set; }

        public class FiltroDTO
        {
            public int IdAno { get; set; }
            public string NomeAno { get; set; }
            public string Safra { get; set; }

            public bool IsOperacional { get; set; }
            /// <summary>
            /// Derived and read-only: IsOperacional true gives "OPERACIONAL", false gives "TATICO".
            /// It has no setter, so deserializing it has no effect.
            /// </summary>
            public string Nivel
            {
                get
                {
                    if (IsOperacional)
                    {
                        return "OPERACIONAL";
                    }
                    return "TATICO";
                }
            }

            /// <summary>
            /// The selections are lists of ids, so several companies, farms or crops can be chosen
            /// at once. The Nome properties hold a single display name.
            /// </summary>
            public List<int> IdsEmpresas { get; set; }
            public List<int> IdsFazendas { get; set; }
            public string NomeFazenda { get; set; }

            public List<int> IdsCulturas { get; set; }
            public string NomeCultura { get; set; }

            public int IdContaContabil { get; set; }
        }

        public class AnoDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class EmpresaDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// IsChecked records whether this option is ticked; the class does not tie it to the
            /// Ids lists in FiltroDTO.
            /// </summary>
            public bool IsChecked { get; set; }
        }

        public class FazendaDTO
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string Nome { get; set; }
            public bool IsChecked { get; set; }
        }

        public class CulturaDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public bool IsChecked { get; set; }
            /// <summary>
            /// Each crop holds its own farm ids, harvest names and year ids, typed like
            /// FazendaDTO.Id, the Safras strings and AnoDTO.Id.
            /// </summary>
            public List<int> IdsFazendas { get; set; }
            public List<string> Safras { get; set; }
            public List<int> IdsAnos { get; set; }
        }
    }
}
