using System;
using System.Globalization;
using System.Text;
using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Library.Objects
{
	/// <summary>
	/// One usage log entry: who played, for how long, in which unit, and the game (ParentId) it counts for.
	/// </summary>
	[Serializable()]
	public class Log
	{
		private int? m_id;
		private LogType m_logType;
		private int? m_parentId;
		private string m_userName;
		private int? m_time;
		private TimeType? m_timeType;
		private string m_message;
		private DateTime? m_timestamp;
		private string m_hash;

		#region Properties

		/// <summary>
		/// Get/sets the Log Id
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
		/// Get/sets the Log type
		/// </summary>
		public LogType LogType
		{
			get
			{
				return m_logType;
			}
			set
			{
				m_logType = value;
			}
		}

		/// <summary>
		/// Get/sets the Log parent (game) Id
		/// </summary>
		public int? ParentId
		{
			get
			{
				return m_parentId;
			}
			set
			{
				m_parentId = value;
			}
		}

		/// <summary>
		/// Get/sets the Log user name
		/// </summary>
		public string UserName
		{
			get
			{
				return m_userName;
			}
			set
			{
				m_userName = value;
			}
		}

		/// <summary>
		/// Get/sets the Log time
		/// </summary>
		public int? Time
		{
			get
			{
				return m_time;
			}
			set
			{
				m_time = value;
			}
		}

		/// <summary>
		/// Get/sets the Log time unit
		/// </summary>
		public TimeType? TimeType
		{
			get
			{
				return m_timeType;
			}
			set
			{
				m_timeType = value;
			}
		}

		/// <summary>
		/// Get/sets the Log message
		/// </summary>
		public string Message
		{
			get
			{
				return m_message;
			}
			set
			{
				m_message = value;
			}
		}

		/// <summary>
		/// Get/sets the Log timestamp
		/// </summary>
		public DateTime? Timestamp
		{
			get
			{
				return m_timestamp;
			}
			set
			{
				m_timestamp = value;
			}
		}

		/// <summary>
		/// Get/sets the Log hash
		/// </summary>
		public string Hash
		{
			get
			{
				return m_hash;
			}
			set
			{
				m_hash = value;
			}
		}

		#endregion

		/// <summary>
		/// Returns a hash to validate changes in the Log object
		/// </summary>
		public string ComputeHash()
		{
			// The hash input is the type, parent, user name, time and its unit, and the message,
			// in that order. Id, Timestamp and Hash are not part of it.
			StringBuilder sb = new StringBuilder();

			sb.Append((int)m_logType);
			if (m_parentId.HasValue)
				sb.Append(m_parentId.Value.ToString(CultureInfo.InvariantCulture));
			if (m_userName != null)
				sb.Append(m_userName);
			if (m_time.HasValue)
				sb.Append(m_time.Value.ToString(CultureInfo.InvariantCulture));
			if (m_timeType.HasValue)
				sb.Append((int)m_timeType.Value);
			if (m_message != null)
				sb.Append(m_message);

			return AlbeZo.WelteDor.Common.Hash.ComputeHash(sb.ToString(), "SHA256", null);
		}
	}
}
