/*
 * Single entry point passed to business objects. LancamentoIRPFBO takes it in its constructor,
 * while cheques and loading-order items copy it from their parent. It exposes twenty
 * sub-repositories, one per area, plus SubmitChanges and Associa, which takes a batch of BasicBO.
 */
using System.Collections.Generic;
using Domain.Repository;

namespace Domain.interfaces
{
    public interface IRepositorio
    {
        void SubmitChanges();
        void Associa(IEnumerable<BasicBO> bos);
        /// <summary>
        /// Each sub-repository is get-only, so callers reach every area through the same
        /// IRepositorio instance.
        /// </summary>
        IAnosAgricolasRepositorio AnosAgricolas { get; }
        IClientesFornecedoresRepositorio ClientesFornecedores { get; }
        IContasAReceberRepositorio ContasAReceber { get; }
        IContasContabeisRepositorio ContasContabeis { get; }
        IContratosDeVendaDeGraosRepositorio ContratosDeVendaDeGraos { get; }
        ICreditosDeContasAReceberRepositorio CreditosDeContasAReceber { get; }
        IFaturasRepositorio Faturas { get; }
        IGranjasRepositorio Granjas { get; }
        IItensDeEstoqueRepositorio ItensDeEstoque { get; }
        ILocaisDeArmazenagemRepositorio LocaisDeArmazenagem { get; }
        ILocaisDePecuariaRepositorio LocaisDePecuaria { get; }
        IMovimentosDeAnimaisRepositorio MovimentosDeAnimais { get; }
        INotasDeDebitoRepositorio NotasDeDebito { get; }
        INotasFiscaisDeSaidaRepositorio NotasFiscaisDeSaida { get; }
        IPagamentosDeTitulosRepositorio PagamentosDeTitulos { get; }
        IParametrosDeSistemaRepositorio ParametrosDeSistema { get; }
        IRacasAnimaisRepositorio RacasAnimais { get; }
        ISaldosDeEstoqueRepositorio SaldosDeEstoque { get; }
        ISequenciasDeChequesRepositorio SequenciasDeCheques { get; }
        IUsuariosRepositorio Usuarios { get; }
    }
}
