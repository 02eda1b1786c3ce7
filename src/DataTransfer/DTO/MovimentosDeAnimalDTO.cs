/*
 * Movement history of one animal: a header with code, category, origin, breed and GTA data, plus a
 * list of dated movement items. Each item has its own GTA fields and separate IsEntrada and
 * IsSaida flags, and nothing here keeps these consistent with each other or with the header.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class MovimentosDeAnimalDTO
    {
        public int IdAnimal { get; set; }
        public string CodigoDoAnimal { get; set; }
        public string CategoriaDoAnimal { get; set; }
        public string ProcedenciaDoAnimal { get; set; }
        public string RacaDoAnimal { get; set; }
        public string NomeDaEmpresaGTA { get; set; }
        public string NumeroDaGTA { get; set; }
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int IdMovimento { get; set; }
            public DateTime Data { get; set; }
            public bool IsEntrada { get; set; }
            public bool IsSaida { get; set; }
            public string NomeDaEmpresaGTA { get; set; }
            public string NumeroDaGTA { get; set; }
        }
    }
}
