/*
 * Input for updating an animal: category, four code fields, race id, origin and stamp, all copied
 * by AnimalBO.Atualiza.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class AnimalDTO
    {
        public string Categoria { get; set; }
        public string Codigo { get; set; }
        public string Codigo2 { get; set; }
        public string Codigo3 { get; set; }
        public string CodigoAntigo { get; set; }
        public int IdRaca { get; set; }
        public string Procedencia { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
