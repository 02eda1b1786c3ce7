/*
 * Carries one soil analysis report for a plot: sampling and report dates, laboratory ids, sample
 * number, depth and the measured macro values as decimals. The tests copy each property onto
 * AnaliseDeSoloMacroBO by name, so each property here needs a same-named one there.
 */
using System;

namespace DataTransfer.DTO
{
    public class AnaliseDeSoloMacroDTO
    {
        public int IdTalhao { get; set; }
        public DateTime DataDaAmostragem { get; set; }
        public DateTime DataDoLaudo { get; set; }
        public int IdLaboratorio { get; set; }
        public string NumeroDaAmostra { get; set; }
        public int Profundidade { get; set; }
        public int NumeroDoLaboratorio { get; set; }
        public decimal PhCaCl2 { get; set; }
        public decimal PhSmp { get; set; }
        public decimal Hal { get; set; }
        public decimal Al { get; set; }
        public decimal C { get; set; }
        public decimal N { get; set; }
        public decimal Mo { get; set; }
        public decimal PMehlich { get; set; }
        public decimal PResina { get; set; }
        public decimal K { get; set; }
        public decimal Ca { get; set; }
        public decimal Mg { get; set; }
        public decimal S { get; set; }
        public decimal Ctc { get; set; }
        public decimal V { get; set; }
        /// <summary>
        /// The BO takes this value without raising a change notification.
        /// </summary>
        public byte[] TimeStamp { get; set; }
    }
}
