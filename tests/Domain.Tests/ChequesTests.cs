using System;
using System.Linq;
using DataTransfer.DTO;
using Domain.Financeiro;
using Domain.interfaces;
using NSubstitute;
using Xunit;

namespace Domain.Tests
{
    public class ChequesTests
    {
        [Fact]
        public void CriaSequenciaDeChequesNaoEmitidosERecusaNumerosJaExistentesNaConta()
        {
            var dto = new SequenciaDeChequesDTO { DataDeRegistro = new DateTime(2026, 12, 1), IdContaCorrente = 7, NumeroInicial = 1001, NumeroFinal = 1003 };

            var sequencia = new SequenciaDeChequesFactory().CriaSequencia(dto);

            Assert.Equal(new[] { 1001, 1002, 1003 }, sequencia.Cheques.Select(c => c.Numero));
            Assert.All(sequencia.Cheques, c => Assert.Equal("Não emitido", c.Situacao));

            var repositorio = Substitute.For<IRepositorio>();
            repositorio.SequenciasDeCheques.MenorNumeroDeChequeDaConta(7).Returns(990);
            repositorio.SequenciasDeCheques.MaiorNumeroDeChequeDaConta(7).Returns(1001);
            sequencia.Repositorio = repositorio;

            var erro = Assert.Throws<Exception>(() => sequencia.Valida());
            Assert.Equal("A conta corrente já possui cheques com os mesmos números da sequência!", erro.Message);
        }
    }
}
