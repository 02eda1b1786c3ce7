/*
 * Holds one soil analysis record as a business object whose fields each raise a change
 * notification when set. Atualiza copies the fields of an AnaliseDeSoloMacroDTO into the
 * properties. Each setter compares the incoming value with the stored one and calls
 * OnPropertyChanged only when they differ. The name it passes is a constant from the aliased hi
 * class, not the C# property name, so listeners must match those constants. OnPropertyChanged and
 * TimeStamp are not declared in this class and come through BasicBO.
 */
using DataTransfer.DTO;
using System;
using hi = Constants.HumanInterfaces.AnaliseDeSoloMacro;

namespace Domain.ControleAgricola
{
    public class AnaliseDeSoloMacroBO : BasicBO
    {
        /// <summary>
        /// Overwrites this object's fields from the DTO in declaration order. Because every setter
        /// skips equal values, reapplying an unchanged DTO raises no notification for any property
        /// declared here. A null DTO throws NullReferenceException on the first read, before any
        /// field has changed.
        /// </summary>
        public void Atualiza(AnaliseDeSoloMacroDTO analiseDTO)
        {
            IdTalhao = analiseDTO.IdTalhao;
            DataDaAmostragem = analiseDTO.DataDaAmostragem;
            DataDoLaudo = analiseDTO.DataDoLaudo;
            IdLaboratorio = analiseDTO.IdLaboratorio;
            NumeroDaAmostra = analiseDTO.NumeroDaAmostra;
            Profundidade = analiseDTO.Profundidade;
            NumeroDoLaboratorio = analiseDTO.NumeroDoLaboratorio;
            PhCaCl2 = analiseDTO.PhCaCl2;
            PhSmp = analiseDTO.PhSmp;
            Hal = analiseDTO.Hal;
            Al = analiseDTO.Al;
            C = analiseDTO.C;
            N = analiseDTO.N;
            Mo = analiseDTO.Mo;
            PMehlich = analiseDTO.PMehlich;
            PResina = analiseDTO.PResina;
            K = analiseDTO.K;
            Ca = analiseDTO.Ca;
            Mg = analiseDTO.Mg;
            S = analiseDTO.S;
            Ctc = analiseDTO.Ctc;
            V = analiseDTO.V;
            // TimeStamp is assigned last and is not declared in this class, so whether it raises a
            // notification depends on BasicBO.
            TimeStamp = analiseDTO.TimeStamp;
        }

        private int idTalhao;
        public int IdTalhao
        {
            get { return idTalhao; }
            set
            {
                // The equality guard prevents redundant notifications; the same guard is used in
                // every setter below.
                if (idTalhao == value) return;
                idTalhao = value;
                // Listeners receive the hi constant as PropertyName, which need not match the
                // property's own name.
                OnPropertyChanged(hi.IdTalhao);
            }
        }

        private System.DateTime dataDaAmostragem;
        public System.DateTime DataDaAmostragem
        {
            get { return dataDaAmostragem; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so replacing a Local
                // value with a Utc value of the same ticks is treated as no change.
                if (dataDaAmostragem == value) return;
                dataDaAmostragem = value;
                OnPropertyChanged(hi.DataDaAmostragem);
            }
        }

        private System.DateTime dataDoLaudo;
        public System.DateTime DataDoLaudo
        {
            get { return dataDoLaudo; }
            set
            {
                if (dataDoLaudo == value) return;
                dataDoLaudo = value;
                OnPropertyChanged(hi.DataDoLaudo);
            }
        }

        private int idLaboratorio;
        public int IdLaboratorio
        {
            get { return idLaboratorio; }
            set
            {
                if (idLaboratorio == value) return;
                idLaboratorio = value;
                OnPropertyChanged(hi.IdLaboratorio);
            }
        }

        private string numeroDaAmostra;
        public string NumeroDaAmostra
        {
            get { return numeroDaAmostra; }
            set
            {
                // String == compares contents, and null equals null, so assigning an equal string
                // or null again raises nothing.
                if (numeroDaAmostra == value) return;
                numeroDaAmostra = value;
                OnPropertyChanged(hi.NumeroDaAmostra);
            }
        }

        private int profundidade;
        public int Profundidade
        {
            get { return profundidade; }
            set
            {
                // An assignment of the default 0 to a fresh object matches the initial field
                // value, so it raises nothing.
                if (profundidade == value) return;
                profundidade = value;
                OnPropertyChanged(hi.Profundidade);
            }
        }

        private int numeroDoLaboratorio;
        public int NumeroDoLaboratorio  
        {
            get { return numeroDoLaboratorio; }
            set
            {
                if (numeroDoLaboratorio == value) return;
                numeroDoLaboratorio = value;
                OnPropertyChanged(hi.NumeroDoLaboratorio);
            }
        }

        private decimal phCaCl2;
        public decimal PhCaCl2
        {
            get { return phCaCl2; }
            set
            {
                // Decimal equality compares numeric value and ignores scale: with 5.0m stored,
                // setting 5.00m returns early and 5.0m is kept.
                if (phCaCl2 == value) return;
                phCaCl2 = value;
                OnPropertyChanged(hi.PhCaCl2);
            }
        }

        private decimal phSmp;
        public decimal PhSmp
        {
            get { return phSmp; }
            set
            {
                if (phSmp == value) return;
                phSmp = value;
                OnPropertyChanged(hi.PhSmp);
            }
        }

        private decimal hal;
        public decimal Hal  
        {
            get { return hal; }
            set
            {
                if (hal == value) return;
                hal = value;
                OnPropertyChanged(hi.Hal);
            }
        }

        private decimal al;
        public decimal Al
        {
            get { return al; }
            set
            {
                if (al == value) return;
                al = value;
                OnPropertyChanged(hi.Al);
            }
        }

        private decimal c;
        public decimal C   
        {
            get { return c; }
            set
            {
                if (c == value) return;
                c = value;
                OnPropertyChanged(hi.C);
            }
        }

        private decimal n;
        public decimal N     
        {
            get { return n; }
            set
            {
                if (n == value) return;
                n = value;
                OnPropertyChanged(hi.N);
            }
        }

        private decimal mo;
        public decimal Mo
        {
            get { return mo; }
            set
            {
                if (mo == value) return;
                mo = value;
                OnPropertyChanged(hi.Mo);
            }
        }

        private decimal pMehlich;
        public decimal PMehlich
        {
            get { return pMehlich; }
            set
            {
                if (pMehlich == value) return;
                pMehlich = value;
                OnPropertyChanged(hi.PMehlich);
            }
        }

        private decimal pResina;
        public decimal PResina
        {
            get { return pResina; }
            set
            {
                if (pResina == value) return;
                pResina = value;
                OnPropertyChanged(hi.PResina);
            }
        }

        private decimal k;
        public decimal K
        {
            get { return k; }
            set
            {
                if (k == value) return;
                k = value;
                OnPropertyChanged(hi.K);
            }
        }

        private decimal ca;
        public decimal Ca
        {
            get { return ca; }
            set
            {
                if (ca == value) return;
                ca = value;
                OnPropertyChanged(hi.Ca);
            }
        }

        private decimal mg;
        public decimal Mg
        {
            get { return mg; }
            set
            {
                if (mg == value) return;
                mg = value;
                OnPropertyChanged(hi.Mg);
            }
        }

        private decimal s;
        public decimal S
        {
            get { return s; }
            set
            {
                if (s == value) return;
                s = value;
                OnPropertyChanged(hi.S);
            }
        }

        private decimal ctc;
        public decimal Ctc
        {
            get { return ctc; }
            set
            {
                // Ctc is copied as supplied; nothing here derives it from the other nutrient
                // fields.
                if (ctc == value) return;
                ctc = value;
                OnPropertyChanged(hi.Ctc);
            }
        }

        private decimal v;
        public decimal V
        {
            get { return v; }
            set
            {
                // V is likewise stored as given and is not recomputed when Ctc or the cations
                // change.
                if (v == value) return;
                v = value;
                OnPropertyChanged(hi.V);
            }
        }
    }
}
