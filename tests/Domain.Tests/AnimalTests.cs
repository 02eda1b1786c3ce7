/*
 * Tests AnimalBO against a substituted repository: updating from AnimalDTO, assembling the
 * movement view with the race name, collecting validation errors, deleting movements under the
 * exit-order rule, and one-time code reassignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.Pecuaria;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class AnimalTests
    {
        private readonly IRepositorio repositorio = Substitute.For<IRepositorio>();

        private AnimalBO Animal(params MovimentosDeAnimalDTO.Item[] movimentos)
        {
            // Stubs the movement list of animal 5; the lambda builds a new list on each call.
            repositorio.MovimentosDeAnimais.Lista(5).Returns(_ => movimentos.ToList());
            return new AnimalBO { Id = 5, IdRaca = 3, Repositorio = repositorio };
        }

        /// <summary>
        /// IsSaida is always the opposite of IsEntrada, and the GTA fields come from the id, so the
        /// assertions can tell which movement supplied them.
        /// </summary>
        private static MovimentosDeAnimalDTO.Item Movimento(int id, int dia, bool entrada) =>
            new MovimentosDeAnimalDTO.Item { IdMovimento = id, Data = new DateTime(2026, 3, dia), IsEntrada = entrada, IsSaida = !entrada, NomeDaEmpresaGTA = "Agro " + id, NumeroDaGTA = "GTA" + id };

        [Fact]
        public void AtualizaOAnimalEMontaSeusMovimentosComARacaDoRepositorio()
        {
            var animal = Animal(Movimento(10, 1, true), Movimento(11, 9, false));
            // Race 4 is stubbed because Atualiza changes IdRaca from 3 to 4 and the race lookup
            // then uses the new id.
            repositorio.RacasAnimais.Consulta(4).Returns(new RacaAnimalBO { Nome = "Nelore" });

            animal.Atualiza(new AnimalDTO { Categoria = "Vaca", Codigo = "BR-1", Codigo2 = "B2", Codigo3 = "B3", CodigoAntigo = "A-1", IdRaca = 4, Procedencia = "Própria", TimeStamp = new byte[] { 9 } });
            animal.Valida();
            var movimentos = animal.Movimentos;

            Assert.Equal(new object[] { "Vaca", "BR-1", "B2", "B3", "A-1", 4, "Própria", (byte)9 },
                new object[] { animal.Categoria, animal.Codigo, animal.Codigo2, animal.Codigo3, animal.CodigoAntigo, animal.IdRaca, animal.Procedencia, animal.TimeStamp[0] });
            // The view takes the GTA company and number from movement 10, the entry, and the race
            // name from the lookup.
            Assert.Equal(new object[] { 5, "BR-1", "Vaca", "Própria", "Nelore", "Agro 10", "GTA10" },
                new object[] { movimentos.IdAnimal, movimentos.CodigoDoAnimal, movimentos.CategoriaDoAnimal, movimentos.ProcedenciaDoAnimal, movimentos.RacaDoAnimal, movimentos.NomeDaEmpresaGTA, movimentos.NumeroDaGTA });
            Assert.Equal(new[] { 10, 11 }, movimentos.Itens.Select(m => m.IdMovimento));
            Assert.Same(repositorio, animal.Raca.Repositorio);
        }

        [Fact]
        public void ValidaReuneTodasAsFaltasERacaInexistenteERecusada()
        {
            var erro = Assert.Throws<Exception>(() => new AnimalBO().Valida());
            // An empty animal reports all three missing fields in one exception, one per line in
            // this order, instead of stopping at the first.
            Assert.Equal(new[] { "Identificação não informada!", "Categoria não informada!", "Raça não informada!" },
                erro.Message.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));

            // With no stub for race 3 the lookup finds nothing and reading Raca throws with the
            // id.
            erro = Assert.Throws<Exception>(() => Animal().Raca);
            Assert.Equal("Raça 3 não encontrada!", erro.Message);
        }

        [Fact]
        public void ExcluiMovimentoPeloRepositorioERecusaDesconhecidoOuEntradaComSaidaPosterior()
        {
            var animal = Animal(Movimento(10, 1, true), Movimento(11, 9, false));
            repositorio.RacasAnimais.Consulta(3).Returns(new RacaAnimalBO());

            // 99 is not among the movements, and 10 is the entry followed by the exit on day 9, so
            // both are refused before any Exclui call.
            var erro = Assert.Throws<Exception>(() => animal.ExcluiMovimento(99));
            Assert.Equal("O animal 5 não consta no movimento 99 ou o movimento 99 não existe!", erro.Message);
            erro = Assert.Throws<Exception>(() => animal.ExcluiMovimento(10));
            Assert.Equal("Operação não permitida devido à existência de movimentos de saída subsequentes!", erro.Message);
            repositorio.MovimentosDeAnimais.DidNotReceiveWithAnyArgs().Exclui(0, 0);

            // 11 is the last exit, so it is deleted, with the animal id passed first.
            animal.ExcluiMovimento(11);
            repositorio.MovimentosDeAnimais.Received(1).Exclui(5, 11);
        }

        [Fact]
        public void ReatribuiCodigoSomenteQuandoNecessario()
        {
            var animal = new AnimalBO { Codigo = "N1", CodigoAntigo = "A1" };

            // An empty first argument leaves the codes and returns false; ("A1", "N1") matches the
            // current CodigoAntigo and Codigo, so it is also false.
            Assert.False(animal.ReatribuiCodigoSeNecessario("", "N9"));
            Assert.False(animal.ReatribuiCodigoSeNecessario("A1", "N1"));
            // Same old code with a different new one throws because a reassignment already
            // happened, leaving both codes as they were.
            var erro = Assert.Throws<Exception>(() => animal.ReatribuiCodigoSeNecessario("A1", "N2"));
            Assert.Equal("Animal N1 já sofreu uma reatribuição de código!", erro.Message);
            Assert.Equal(("N1", "A1"), (animal.Codigo, animal.CodigoAntigo));

            // First argument equal to the current code: Codigo becomes N3 and N1 moves to
            // CodigoAntigo.
            Assert.True(animal.ReatribuiCodigoSeNecessario("N1", "N3"));
            Assert.Equal(("N3", "N1"), (animal.Codigo, animal.CodigoAntigo));
        }
    }
}
