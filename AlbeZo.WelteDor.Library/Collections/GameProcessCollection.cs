/*
 * Names a list of GameProcess entries; it adds no members.
 */
using System.Collections.Generic;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Library.Collections
{
	public class GameProcessCollection : List<GameProcess>
	{
	}
}
