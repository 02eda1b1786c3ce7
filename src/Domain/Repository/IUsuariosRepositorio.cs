/*
 * Returns the user tied to the current session.
 */
using System.Collections.Generic;
using Domain.Globais;

namespace Domain.Repository
{
    public interface IUsuariosRepositorio
    {
        UsuarioBO ConsultaUsuarioDaSessao();
    }
}
