using System;

namespace AlbeZo.WelteDor.Library.Objects
{
	/// <summary>
	/// Bans one game for one user, or for everyone under the user name SYSTEM.
	/// </summary>
	[Serializable()]
	public class BannedPolicy
	{
		private int? m_id;
		private string m_username;
		private int? m_gameId;
		private DateTime? m_dateBanned;

		#region Properties

		/// <summary>
		/// Get/sets the BannedPolicy Id
		/// </summary>
		public int? Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

		/// <summary>
		/// Get/sets the BannedPolicy user name (SYSTEM for everyone)
		/// </summary>
		public string Username
		{
			get
			{
				return m_username;
			}
			set
			{
				m_username = value;
			}
		}

		/// <summary>
		/// Get/sets the BannedPolicy banned game Id
		/// </summary>
		public int? GameId
		{
			get
			{
				return m_gameId;
			}
			set
			{
				m_gameId = value;
			}
		}

		/// <summary>
		/// Get/sets the BannedPolicy date banned
		/// </summary>
		public DateTime? DateBanned
		{
			get
			{
				return m_dateBanned;
			}
			set
			{
				m_dateBanned = value;
			}
		}

		#endregion
	}
}
