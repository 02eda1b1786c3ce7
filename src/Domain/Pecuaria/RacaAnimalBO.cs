/*
 * Animal breed, carrying only a name beyond the BasicBO members.
 */
using System.Collections.Generic;

namespace Domain.Pecuaria
{
    public class RacaAnimalBO : BasicBO
    {
        public string Nome { get; set; }
    }
}
