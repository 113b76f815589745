using System;
using System.Text;
using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Library.Objects
{
    /// <summary>
    /// Per-user permission flags, one per age-rating category plus AllowUnknown. Each flag is
    /// nullable, so a category can be left unset rather than allowed or denied. Hash holds an
    /// earlier ComputeHash result for IsHashValid to compare against.
    /// </summary>
    [Serializable()]
    public class RatingsPolicy
    {
        private int? m_id;
        private string m_userName;
        private bool? m_allowEC;
        private bool? m_allowE;
        private bool? m_allow10P;
        private bool? m_allowT;
        private bool? m_allowM;
        private bool? m_allowAO;
        private bool? m_allowRP;
        private bool? m_allowUnknown;
        private string m_hash;
        private DateTime? m_timestamp;

        #region Properties

        /// <summary>
        /// Get/sets the RatingsPolicy Id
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
        /// Get/sets the RatingsPolicy user name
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
        /// Get/sets the RatingsPolicy AllowEC
        /// </summary>
        public bool? AllowEC
        {
            get
            {
                return m_allowEC;
            }
            set
            {
                m_allowEC = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowE
        /// </summary>
        public bool? AllowE
        {
            get
            {
                return m_allowE;
            }
            set
            {
                m_allowE = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy Allow10P
        /// </summary>
        public bool? Allow10P
        {
            get
            {
                return m_allow10P;
            }
            set
            {
                m_allow10P = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowT
        /// </summary>
        public bool? AllowT
        {
            get
            {
                return m_allowT;
            }
            set
            {
                m_allowT = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowM
        /// </summary>
        public bool? AllowM
        {
            get
            {
                return m_allowM;
            }
            set
            {
                m_allowM = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowAO
        /// </summary>
        public bool? AllowAO
        {
            get
            {
                return m_allowAO;
            }
            set
            {
                m_allowAO = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowRP
        /// </summary>
        public bool? AllowRP
        {
            get
            {
                return m_allowRP;
            }
            set
            {
                m_allowRP = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy AllowUnknown
        /// </summary>
        public bool? AllowUnknown
        {
            get
            {
                return m_allowUnknown;
            }
            set
            {
                m_allowUnknown = value;
            }
        }

        /// <summary>
        /// Get/sets the RatingsPolicy timestamp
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
		/// Get/sets the RatingsPolicy hash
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
		/// Builds the text that ComputeHash and IsHashValid hash
		/// </summary>
		private string GetHashText()
		{
			// The hash input is the user name followed, for each flag in the fixed order EC, E,
			// 10P, T, M, AO, RP, Unknown, by a separator and the flag when it is set, so an unset
			// flag cannot make two policies give the same text. Id and Timestamp are not part of
			// it. Reordering or adding fields alters every result, so stored Hash values would stop
			// verifying.
			StringBuilder sb = new StringBuilder();
			
			if (this.m_userName != null) 
				sb.Append(this.m_userName);
			// bool.ToString gives "True" or "False" whatever the culture, so no culture argument
			// is needed here.
			sb.Append('|');
			if (m_allowEC.HasValue == true)
				sb.Append(m_allowEC.Value.ToString());
			sb.Append('|');
			if (m_allowE.HasValue == true)
				sb.Append(m_allowE.Value.ToString());
            sb.Append('|');
            if (m_allow10P.HasValue == true)
                sb.Append(m_allow10P.Value.ToString());
            sb.Append('|');
            if (m_allowT.HasValue == true)
                sb.Append(m_allowT.Value.ToString());
            sb.Append('|');
            if (m_allowM.HasValue == true)
                sb.Append(m_allowM.Value.ToString());
            sb.Append('|');
            if (m_allowAO.HasValue == true)
                sb.Append(m_allowAO.Value.ToString());
            sb.Append('|');
            if (m_allowRP.HasValue == true)
                sb.Append(m_allowRP.Value.ToString());
            sb.Append('|');
            if (m_allowUnknown.HasValue == true)
                sb.Append(m_allowUnknown.Value.ToString());

			// Must use the same algorithm name as IsHashValid.
			return sb.ToString();
		}

		/// <summary>
		/// Returns a hash to validate changes in the RatingsPolicy object
		/// </summary>
		public string ComputeHash()
		{
			return AlbeZo.WelteDor.Common.Hash.ComputeHash(GetHashText(), "SHA256", null);
		}


		/// <summary>
		/// Verifies whether a hash is still valid
		/// </summary>
		public bool IsHashValid()
		{
			// A missing stored hash counts as invalid.
			if (this.m_hash == null)
				return false;

			// Any change to the user name or a flag after Hash was set makes this return false.
			return AlbeZo.WelteDor.Common.Hash.VerifyHash(GetHashText(), "SHA256", m_hash);
		}
    }
}
