/*
 * Gives a list of GameProcessModule objects its own type, adding nothing.
 */
using System.Collections.Generic;
using WelteDor.Library.Objects;

namespace WelteDor.Library.Collections
{
    public class GameProcessModulesCollection : List<GameProcessModule>
    {
    }
}
