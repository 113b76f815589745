using System;
using System.Globalization;
using System.Text;

namespace AlbeZo.WelteDor.Library.Objects
{
	/// <summary>
	/// The single row of system settings: the administrator's password hash and recovery answers, the e-mail and SMTP details, and the watchers' sleep timers.
	/// </summary>
	[Serializable()]
	public class Setting
	{
		private int? m_id;
		private string m_adminPassword;
		private int? m_lpq1Id;
		private string m_lpq1Ans;
		private int? m_lpq2Id;
		private string m_lpq2Ans;
		private string m_adminEmail;
		private string m_smtpServer;
		private bool? m_smtpRequireLogin;
		private string m_smtpLogin;
		private string m_smtpPassword;
		private bool? m_enableOtherProcessWatcher;
		private int? m_ratingsSleepTimer;
		private int? m_bannedSleepTimer;
		private int? m_timeSleepTimer;
		private int? m_usageSleepTimer;
		private bool? m_trimNonExactRatingResults;
		private string m_hash;

		#region Properties

		/// <summary>
		/// Get/sets the Setting Id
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
		/// Get/sets the Setting admin password hash
		/// </summary>
		public string AdminPassword
		{
			get
			{
				return m_adminPassword;
			}
			set
			{
				m_adminPassword = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting first recovery question Id
		/// </summary>
		public int? Lpq1Id
		{
			get
			{
				return m_lpq1Id;
			}
			set
			{
				m_lpq1Id = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting first recovery answer
		/// </summary>
		public string Lpq1Ans
		{
			get
			{
				return m_lpq1Ans;
			}
			set
			{
				m_lpq1Ans = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting second recovery question Id
		/// </summary>
		public int? Lpq2Id
		{
			get
			{
				return m_lpq2Id;
			}
			set
			{
				m_lpq2Id = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting second recovery answer
		/// </summary>
		public string Lpq2Ans
		{
			get
			{
				return m_lpq2Ans;
			}
			set
			{
				m_lpq2Ans = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting administrator e-mail address
		/// </summary>
		public string AdminEmail
		{
			get
			{
				return m_adminEmail;
			}
			set
			{
				m_adminEmail = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting SMTP server
		/// </summary>
		public string SmtpServer
		{
			get
			{
				return m_smtpServer;
			}
			set
			{
				m_smtpServer = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting SMTP login flag
		/// </summary>
		public bool? SmtpRequireLogin
		{
			get
			{
				return m_smtpRequireLogin;
			}
			set
			{
				m_smtpRequireLogin = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting SMTP login
		/// </summary>
		public string SmtpLogin
		{
			get
			{
				return m_smtpLogin;
			}
			set
			{
				m_smtpLogin = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting SMTP password
		/// </summary>
		public string SmtpPassword
		{
			get
			{
				return m_smtpPassword;
			}
			set
			{
				m_smtpPassword = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting other process watcher flag
		/// </summary>
		public bool? EnableOtherProcessWatcher
		{
			get
			{
				return m_enableOtherProcessWatcher;
			}
			set
			{
				m_enableOtherProcessWatcher = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting ratings watcher sleep in ms
		/// </summary>
		public int? RatingsSleepTimer
		{
			get
			{
				return m_ratingsSleepTimer;
			}
			set
			{
				m_ratingsSleepTimer = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting banned watcher sleep in ms
		/// </summary>
		public int? BannedSleepTimer
		{
			get
			{
				return m_bannedSleepTimer;
			}
			set
			{
				m_bannedSleepTimer = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting time watcher sleep in ms
		/// </summary>
		public int? TimeSleepTimer
		{
			get
			{
				return m_timeSleepTimer;
			}
			set
			{
				m_timeSleepTimer = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting usage watcher sleep in ms
		/// </summary>
		public int? UsageSleepTimer
		{
			get
			{
				return m_usageSleepTimer;
			}
			set
			{
				m_usageSleepTimer = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting flag that keeps only exact rating results
		/// </summary>
		public bool? TrimNonExactRatingResults
		{
			get
			{
				return m_trimNonExactRatingResults;
			}
			set
			{
				m_trimNonExactRatingResults = value;
			}
		}

		/// <summary>
		/// Get/sets the Setting hash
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
		/// Keeps the salted hash of the new password, never the password itself.
		/// </summary>
		public void SetAdminPassword(string password)
		{
			m_adminPassword = AlbeZo.WelteDor.Common.Hash.ComputeHash(password, "SHA256", null);
		}

		/// <summary>
		/// Returns a hash to validate changes in the Setting object
		/// </summary>
		public string ComputeHash()
		{
			// Every stored field except Id and Hash, in declaration order; unset ones add nothing.
			StringBuilder sb = new StringBuilder();
			object[] fields = new object[] { m_adminPassword, m_lpq1Id, m_lpq1Ans, m_lpq2Id, m_lpq2Ans, m_adminEmail,
				m_smtpServer, m_smtpRequireLogin, m_smtpLogin, m_smtpPassword, m_enableOtherProcessWatcher,
				m_ratingsSleepTimer, m_bannedSleepTimer, m_timeSleepTimer, m_usageSleepTimer, m_trimNonExactRatingResults };

			foreach (object field in fields)
			{
				if (field != null)
					sb.Append(Convert.ToString(field, CultureInfo.InvariantCulture));
			}

			return AlbeZo.WelteDor.Common.Hash.ComputeHash(sb.ToString(), "SHA256", null);
		}
	}
}
