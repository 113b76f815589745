/*
 * Game is a record of one detected program and its rating. It is built either from a GameProcess
 * or from separate strings, plus an optional GameRatingDetail and a RatingType. Both constructors
 * copy the identity fields and copy rating text only when a detail is given. They also stamp
 * DateAdded, set NotAGame to false, and mark the game checked unless the rating is Unknown.
 * ComputeHash and IsHashValid build the same text from eight fields and pass it to the Common Hash
 * helper with SHA256. ComputeHash only returns its result, so the caller must store it in Hash
 * before IsHashValid can pass.
 */
using System;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using System.Text;
using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Library.Objects
{
	public class Game
	{
		/// <summary>
		/// Neither constructor sets this, so Id stays null until a caller assigns it.
		/// </summary>
		protected int? m_id;
		protected string m_name;
		protected string m_publisher;
		protected string m_content;
		protected string m_rating;
		protected int? m_ratingType;
		protected string m_platforms;
		protected string m_fileName;
		protected string m_path;
		protected string m_internalName;
		protected string m_productName;
		protected string m_company;
		protected string m_directoryName;
		protected DateTime? m_dateAdded;
		protected bool m_wasChecked;
		protected DateTime? m_dateChecked;
		protected bool? m_notAGame;
		/// <summary>
		/// Only the Hash setter fills this; ComputeHash returns its value without storing it.
		/// </summary>
		protected string m_hash;
		
		// Basic constructor makes things all easier.
		public Game() { }

		// Constructor using all essential elements.  Quick and easy.
		public Game(GameProcess p, GameRatingDetail d, RatingType gameRating, string dName, string fName)
		{
			// Automatic fields.
			m_name = p.Name;
			m_internalName = p.InternalName;
			m_productName = p.ProductName;
			m_company = p.Company;
			m_directoryName = dName;
			m_fileName = fName;
			m_path = p.FullPath;

			// Optional fields.
			if (d != null)
			{
				// Without a detail, Rating, Content, Platforms and Publisher stay null, and a null
				// Publisher makes ComputeHash return null and IsHashValid false.
				m_rating = d.Rating;
				m_content = d.Content;
				m_platforms = d.Platforms;
				m_publisher = d.Publisher;
			}

			// More automatic fields.
			m_ratingType = (int)gameRating;

			// Set this game as checked if the rating is known.
			if (m_ratingType.HasValue && m_ratingType.Value != (int)Enumerations.RatingType.Unknown)
			{
				// HasValue is always true here because the cast just assigned it, so only the
				// comparison with Unknown decides. Otherwise WasChecked stays false and DateChecked
				// stays null.
				m_dateChecked = DateTime.Now;
				m_wasChecked = true;
			}
			
			// Setting NotAGame and DateAdded here gives both hash inputs a value straight after
			// construction.
			m_notAGame = false;
			// DateAdded is local time, and its ToString (current culture, no fractions of a
			// second) becomes part of the hashed text.
			m_dateAdded = DateTime.Now;
		}
		
		// Constructor using all essential elements.  Quick and easy.
		public Game(string name, string internalName, string productName, string company, string fullPath, GameRatingDetail d, RatingType gameRating, string dName, string fName)
		{
			// Automatic fields.
			m_name = name;
			m_internalName = internalName;
			m_productName = productName;
			m_company = company;
			m_directoryName = dName;
			m_fileName = fName;
			m_path = fullPath;

			// Optional fields.
			if (d != null)
			{
				m_rating = d.Rating;
				m_content = d.Content;
				m_platforms = d.Platforms;
				m_publisher = d.Publisher;
			}

			// More automatic fields.
			m_ratingType = (int)gameRating;

			// Set this game as checked if the rating is known.
			if (m_ratingType.HasValue && m_ratingType.Value != (int)Enumerations.RatingType.Unknown)
			{
				// Only RatingType.Unknown leaves the game unchecked, with DateChecked null.
				m_dateChecked = DateTime.Now;
				m_wasChecked = true;
			}

			m_notAGame = false;
			m_dateAdded = DateTime.Now;
		}

		public int? Id
		{
			get { return m_id; }
			set { m_id = value; }

		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Publisher
		{
			get { return m_publisher; }
			set { m_publisher = value; }
		}

		public string Content
		{
			get { return m_content; }
			set { m_content = value; }
		}

		public string Rating
		{
			get { return m_rating; }
			set { m_rating = value; }
		}

		public int? RatingType
		{
			get { return m_ratingType; }
			set { m_ratingType = value; }
		}

		public string Platforms
		{
			get { return m_platforms; }
			set { m_platforms = value; }
		}

		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		public string Path
		{
			get { return m_path; }
			set { m_path = value; }
		}

		public string InternalName
		{
			get { return m_internalName; }
			set { m_internalName = value; }
		}

		public string ProductName
		{
			get { return m_productName; }
			set { m_productName = value; }
		}

		public string Company
		{
			get { return m_company; }
			set { m_company = value; }
		}

		public string DirectoryName
		{
			get { return m_directoryName; }
			set { m_directoryName = value; }
		}

		public DateTime? DateAdded
		{
			get { return m_dateAdded; }
			set { m_dateAdded = value; }
		}

		public bool WasChecked
		{
			get { return m_wasChecked; }
			set { m_wasChecked = value; }
		}

		public DateTime? DateChecked
		{
			get { return m_dateChecked; }
			set { m_dateChecked = value; }
		}

		public bool? NotAGame
		{
			get { return m_notAGame; }
			set { m_notAGame = value; }
		}

		public string Hash
		{
			get { return m_hash; }
			set { m_hash = value; }
		}

		public string ComputeHash()
		{
			// All seven of these must be present, or there is nothing to hash and null is
			// returned; Company, Path, Content and the other fields never enter the hash.
			if (m_name == null || m_publisher == null || !m_ratingType.HasValue || m_internalName == null || 
				m_productName == null || !m_dateAdded.HasValue || !m_notAGame.HasValue)
				return null;
			
			StringBuilder sb = new StringBuilder();

			// Trimmed values are joined with no separator in a fixed order, e.g. "Foo", "Bar", 3,
			// true gives "FooBar3True…"; IsHashValid must use the exact same order.
			sb.Append(m_name.Trim());
			sb.Append(m_publisher.Trim());
			sb.Append(m_ratingType.ToString().Trim());
			sb.Append(m_wasChecked.ToString().Trim());
			sb.Append(m_internalName.Trim());
			sb.Append(m_productName.Trim());
			sb.Append(m_dateAdded.Value.ToString().Trim());
			sb.Append(m_notAGame.ToString().Trim());

			// The same SHA256 name must be used as in IsHashValid; the returned string is what
			// Hash is meant to hold.
			return AlbeZo.WelteDor.Common.Hash.ComputeHash(sb.ToString(), "SHA256", null);
		}

		public bool IsHashValid()
		{
			// Returns false instead of throwing when the stored hash or any hash input is missing.
			if (m_hash == null || m_name == null || m_publisher == null || !m_ratingType.HasValue || 
				m_internalName == null || m_productName == null || !m_dateAdded.HasValue || !m_notAGame.HasValue)
				return false;

			StringBuilder sb = new StringBuilder();

			// This build must stay identical to ComputeHash; changing a field, its order or its
			// trimming makes every stored hash fail.
			sb.Append(m_name.Trim());
			sb.Append(m_publisher.Trim());
			sb.Append(m_ratingType.ToString().Trim());
			sb.Append(m_wasChecked.ToString().Trim());
			sb.Append(m_internalName.Trim());
			sb.Append(m_productName.Trim());
			sb.Append(m_dateAdded.Value.ToString().Trim());
			sb.Append(m_notAGame.ToString().Trim());

			// The helper checks the rebuilt text against the stored Hash using SHA256.
			return AlbeZo.WelteDor.Common.Hash.VerifyHash(sb.ToString(), "SHA256", m_hash);
		}
	}
}
