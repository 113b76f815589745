/*
 * GameRatingDetail holds rating text found for a game, plus a flag saying whether the match was
 * exact. Rating.CreateDerived produces one, and the Game constructors copy its Rating, Content,
 * Platforms and Publisher. Two methods turn the rating code into a number or a RatingType.
 */
using System;
using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Library.Objects
{
	/* Simply a holding class for any potentially retrieved details about a game's rating
	 * to be stored.
	 */
	public class GameRatingDetail
	{
		protected string name;
		protected string publisher;
		protected string rating;
		protected string content;
		protected string platforms;
		/// <summary>
		/// Nullable, and nothing in this class reads it.
		/// </summary>
		protected bool? exact;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Publisher
		{
			get
			{
				return publisher;
			}
			set
			{
				publisher = value;
			}
		}

		public string Rating
		{
			get
			{
				return rating;
			}
			set
			{
				rating = value;
			}
		}

		public string Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}

		public string Platforms
		{
			get
			{
				return platforms;
			}
			set
			{
				platforms = value;
			}
		}

		public bool? Exact
		{
			get
			{
				return exact;
			}
			set
			{
				exact = value;
			}
		}

		/// <summary>
		/// The code is trimmed and lowercased before matching, so " E10+ " becomes "e10+" and
		/// returns 2. Codes run from "ec" (0) to "ao" (5), any other code gives null, and rating
		/// must not be null.
		/// </summary>
		public int? GetRatingAsInt()
		{
			if (rating.Trim().ToLower() == "ec")
				return 0;
			else if (rating.Trim().ToLower() == "e")
				return 1;
			else if (rating.Trim().ToLower() == "e10+")
				return 2;
			else if (rating.Trim().ToLower() == "t")
				return 3;
			else if (rating.Trim().ToLower() == "m")
				return 4;
			else if (rating.Trim().ToLower() == "ao")
				return 5;
			else
				return null;
		}

		/// <summary>
		/// Same codes as GetRatingAsInt, so keep both lists in step. Here an unrecognised code
		/// gives RatingType.Unknown instead of null.
		/// </summary>
		public RatingType GetRatingType()
		{
			// Matching is the same trimmed, lowercased comparison, so "M " gives Mature; rating
			// must not be null.
			if (rating.Trim().ToLower() == "ec")
				return RatingType.EarlyChildhood;
			else if (rating.Trim().ToLower() == "e")
				return RatingType.Everyone;
			else if (rating.Trim().ToLower() == "e10+")
				return RatingType.Everyone10Plus;
			else if (rating.Trim().ToLower() == "t")
				return RatingType.Teen;
			else if (rating.Trim().ToLower() == "m")
				return RatingType.Mature;
			else if (rating.Trim().ToLower() == "ao")
				return RatingType.AdultsOnly;
			else
				return RatingType.Unknown;
		}
	}
}
