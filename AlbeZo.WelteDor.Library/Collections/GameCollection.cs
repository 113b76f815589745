/*
 * Tracks known games and tells whether a running process matches one, either by exact full path
 * or, for entries flagged NotAGame, by that entry's path appearing anywhere inside the process
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Library.Collections
{
    public class GameCollection : List<Game>
    {

        public bool IsProcessInList(GameProcess game)
        {
            bool inList = false;

            // An empty list returns false, and both path checks are ordinal and case-sensitive.
            foreach (Game processedGame in this)
            {
                if (processedGame.Path == game.FullPath)
                {
                    inList = true;
                }
                //Verify for match in case of a launcher
                else if (processedGame.NotAGame == true && game.FullPath.Contains(processedGame.Path))
                {
                    inList = true;
                }
            }

            return inList;
        }
    }
}
