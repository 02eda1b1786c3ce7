/*
 * User entity that declares no members beyond those from BasicBO.
 */
using System.Collections.Generic;

namespace Domain.Globais
{
    public class UsuarioBO : BasicBO
    {
    }
}
