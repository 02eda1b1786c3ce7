/*
 * Reads the string value of a system parameter by its name.
 */
using System.Collections.Generic;

namespace Domain.Repository
{
    public interface IParametrosDeSistemaRepositorio
    {
        string ValorDeParametro(string nomeDoParametro);
    }
}
