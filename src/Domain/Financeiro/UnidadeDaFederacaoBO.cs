/*
 * Stores two strings, Sigla and Nome, whose setters raise OnPropertyChanged with the matching
 * UnidadeDaFederacaoProperties key only when the new value differs.
 */
using System;
using Constants.Financeiro;

namespace Domain.Financeiro
{
	public class UnidadeDaFederacaoBO : BasicBO
	{
		string _Sigla;
		string _Nome;

		public string Sigla
		{
			get { return _Sigla; }
			set
			{
				// The comparison is ordinal and case-sensitive, so a change of case alone still
				// notifies.
				if (string.Equals(_Sigla, value, StringComparison.Ordinal) == true)
					return;

				_Sigla = value;
				OnPropertyChanged(UnidadeDaFederacaoProperties.Sigla);
			}
		}

		public string Nome
		{
			get { return _Nome; }
			set
			{
				if (string.Equals(_Nome, value, StringComparison.Ordinal) == true)
				{
					return;
				}

				_Nome = value;
				OnPropertyChanged(UnidadeDaFederacaoProperties.Nome);
			}
		}
	}
}
