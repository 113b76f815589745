/*
 * Rating is a stored rating record: game identity strings, ESRB rating text, a RatingType value,
 * and added and verified metadata. CreateDerived copies five of its text fields into a new
 * GameRatingDetail, which can then be passed to a Game constructor. The rest of the fields,
 * including RatingType and the verification data, stay only on this object.
 */
using System;
using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Library.Objects
{
	public class Rating
	{
		/// <summary>
		/// This id is a long, unlike Game's int id.
		/// </summary>
		protected long? m_ratingID;
		protected string m_gameName;
		protected string m_publisher;
		protected string m_content;
		/// <summary>
		/// Exposed as EsrbRating, this text becomes GameRatingDetail.Rating in CreateDerived.
		/// </summary>
		protected string m_rating;
		/// <summary>
		/// Not nullable, so until it is set it holds the enum's zero value.
		/// </summary>
		protected RatingType m_ratingType;
		protected string m_platforms;
		protected string m_fileName;
		protected string m_internalName;
		protected string m_productName;
		protected string m_company;
		protected string m_directoryName;
		protected DateTime? m_dateAdded;
		/// <summary>
		/// The verification fields are nullable and are set only through their properties.
		/// </summary>
		protected bool? m_verified;
		protected DateTime? m_dateVerified;
		protected string m_verifiedBy;

        public long? RatingId
		{	
			get	{ return m_ratingID; } 
			set { m_ratingID = value; } 
		}

		public string GameName
		{				
			get	{ return m_gameName; } 
			set { m_gameName = value; } 
		}
		
		public string Publisher
		{			
			get	{ return m_publisher; } 
			set { m_publisher = value; } 
		}
		
		public string Content
		{			
			get	{ return m_content; } 
			set { m_content = value; } 
		}
		
		public string EsrbRating
		{			
			get	{ return m_rating; } 
			set { m_rating = value; } 
		}

		public RatingType RatingType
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
		
		public bool? Verified
		{			
			get { return m_verified; } 
			set { m_verified = value; } 
		}
		
		public DateTime? DateVerified
		{			
			get { return m_dateVerified; } 
			set { m_dateVerified = value; } 
		}
		
		public string VerifiedBy
		{			
			get { return m_verifiedBy; } 
			set { m_verifiedBy = value; } 
		}

		// Creates a derived game rating using the Rating as the source.
		public GameRatingDetail CreateDerived()
		{
			// Each call returns a new detail and leaves Exact null. Its GetRatingType re-derives
			// the enum from the copied text, so it can differ from this object's RatingType.
			GameRatingDetail d = new GameRatingDetail();

			d.Platforms = m_platforms;
			d.Publisher = m_publisher;
			// The rating text is copied as it is; if it is null, the detail's rating methods will
			// throw.
			d.Rating = m_rating;
			d.Name = m_gameName;
			d.Content = m_content;

			return d;
		}
		
	}
}
