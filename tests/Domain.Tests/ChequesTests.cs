/*
 * Tests SequenciaDeChequesBO: the factory expands a number range into unissued cheques, Valida
 * rejects overlap with the account's existing numbers, and Id, Repositorio and saved-entity values
 * flow from the sequence to its cheques.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class ChequesTests
    {
        /// <summary>
        /// Account 7, numbers 1001 to 1003 inclusive.
        /// </summary>
        private static SequenciaDeChequesBO CriaSequencia() => new SequenciaDeChequesFactory().CriaSequencia(
            new SequenciaDeChequesDTO { DataDeRegistro = new DateTime(2026, 12, 1), IdContaCorrente = 7, NumeroInicial = 1001, NumeroFinal = 1003 });

        [Fact]
        public void CriaSequenciaDeChequesNaoEmitidosEValidaContraOsNumerosJaExistentesNaConta()
        {
            var sequencia = CriaSequencia();

            Assert.Equal(new[] { 1001, 1002, 1003 }, sequencia.Cheques.Select(c => c.Numero));
            Assert.All(sequencia.Cheques, c => Assert.Equal("Não emitido", c.Situacao));

            var repositorio = Substitute.For<IRepositorio>();
            repositorio.SequenciasDeCheques.MenorNumeroDeChequeDaConta(7).Returns(990);
            // Returns 1000, then 1001: the first Valida passes because the highest existing number
            // is below 1001, the second throws because 1001 is taken.
            repositorio.SequenciasDeCheques.MaiorNumeroDeChequeDaConta(7).Returns(1000, 1001);
            sequencia.Repositorio = repositorio;

            sequencia.Valida();
            var erro = Assert.Throws<Exception>(() => sequencia.Valida());
            Assert.Equal("A conta corrente já possui cheques com os mesmos números da sequência!", erro.Message);
        }

        [Fact]
        public void IdERepositorioDaSequenciaChegamAosChequesEEntidadeSalvaLhesDaIdETimeStamp()
        {
            var sequencia = CriaSequencia();
            var repositorio = Substitute.For<IRepositorio>();

            sequencia.Id = 55;
            sequencia.Repositorio = repositorio;

            Assert.All(sequencia.Cheques, c => Assert.Equal(55, c.IdSequencia));
            Assert.All(sequencia.Cheques, c => Assert.Same(repositorio, c.Repositorio));

            var entidade = new BasicEntity { Id = 66, TimeStamp = new byte[] { 1, 2 } };
            // EntityChanged copies the named property from the saved entity; the new Id 66 also
            // reaches each cheque's IdSequencia, and the same TimeStamp array is kept.
            sequencia.EntityChanged(entidade, new PropertyChangedEventArgs("Id"));
            sequencia.EntityChanged(entidade, new PropertyChangedEventArgs("TimeStamp"));

            Assert.Equal(66, sequencia.Id);
            Assert.Same(entidade.TimeStamp, sequencia.TimeStamp);
            Assert.All(sequencia.Cheques, c => Assert.Equal(66, c.IdSequencia));
        }
    }
}
