/*
 * Checks whether the game rating details in the list all share one rating.
 */
using System.Collections.Generic;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Library.Collections
{
	public class GameRatingDetailsCollection : List<GameRatingDetail>
	{
		public bool AllSameRating()
		{
			string Rating = null;
			
			for (int GameRatingDetailIndex = 0; GameRatingDetailIndex < this.Count; GameRatingDetailIndex++)
			{
				// Leading null ratings are skipped: null then A gives true, A then null gives
				// false, and an empty list gives true.
				if (Rating == null)
					Rating = this[GameRatingDetailIndex].Rating;
				else if (this[GameRatingDetailIndex].Rating != Rating)
					return false;
			}

			return true;
		}
	}
}
