/*
 * Typed list of Plik rows that the form binds to its grid.
 */
using System.Collections.Generic;

namespace Dravodor.PodgladPlikow
{
    class ListaPlikow : List<Plik>
    {
    }
}
