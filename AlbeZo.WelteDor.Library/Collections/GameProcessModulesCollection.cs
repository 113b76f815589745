/*
 * A plain list of GameProcessModule items with no added behaviour.
 */
using System.Collections.Generic;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Library.Collections
{
    public class GameProcessModulesCollection : List<GameProcessModule>
    {
    }
}
