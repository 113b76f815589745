using System;
using System.Globalization;
using System.Text;

using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Properties;

using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Library.Objects
{
	/// <summary>
	/// Per-user daily play allowance. Each day has a count and a TimeType saying whether that count
	/// is in hours or minutes. Hash holds an earlier ComputeHash result, and IsHashValid checks the
	/// current fields against it.
	/// </summary>
	[Serializable()] 
	public class UsagePolicy
	{	
		private int? m_id;
		private string m_userName;
		private DateTime? m_startDate;
		private DateTime? m_endDate;
		private int? m_monday;
		private TimeType? m_mondayType;
		private int? m_tuesday;
		private TimeType? m_tuesdayType;
		private int? m_wednesday;
		private TimeType? m_wednesdayType;
		private int? m_thursday;
		private TimeType? m_thursdayType;
		private int? m_friday;
		private TimeType? m_fridayType;
		private int? m_saturday;
		private TimeType? m_saturdayType;
		private int? m_sunday;
		private TimeType? m_sundayType;
		private DateTime? m_timestamp;
		private string m_hash;

		#region Properties

		/// <summary>
		/// Get/sets the UsagePolicy Id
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
		/// Get/sets the UsagePolicy user name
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
		/// Get/sets the UsagePolicy start date
		/// </summary>
		public DateTime? StartDate
		{
			get
			{
				return m_startDate;
			}
			set
			{
				m_startDate = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy end date
		/// </summary>
		public DateTime? EndDate
		{
			get
			{
				return m_endDate;
			}
			set
			{
				m_endDate = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Monday value
		/// </summary>
		public int? Monday
		{
			get
			{
				return m_monday;
			}
			set
			{
				m_monday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Monday TimeType value
		/// </summary>
		public TimeType? MondayType
		{
			get
			{
				return m_mondayType;
			}
			set
			{
				m_mondayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Tuesday value
		/// </summary>
		public int? Tuesday
		{
			get
			{
				return m_tuesday;
			}
			set
			{
				m_tuesday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Tuesday TimeType value
		/// </summary>
		public TimeType? TuesdayType
		{
			get
			{
				return m_tuesdayType;
			}
			set
			{
				m_tuesdayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Wednesday value
		/// </summary>
		public int? Wednesday
		{
			get
			{
				return m_wednesday;
			}
			set
			{
				m_wednesday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Wednesday TimeType value
		/// </summary>
		public TimeType? WednesdayType
		{
			get
			{
				return m_wednesdayType;
			}
			set
			{
				m_wednesdayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Thursday value
		/// </summary>
		public int? Thursday
		{
			get
			{
				return m_thursday;
			}
			set
			{
				m_thursday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Thursday TimeType value
		/// </summary>
		public TimeType? ThursdayType
		{
			get
			{
				return m_thursdayType;
			}
			set
			{
				m_thursdayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Friday value
		/// </summary>
		public int? Friday
		{
			get
			{
				return m_friday;
			}
			set
			{
				m_friday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Friday TimeType value
		/// </summary>
		public TimeType? FridayType
		{
			get
			{
				return m_fridayType;
			}
			set
			{
				m_fridayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Saturday value
		/// </summary>
		public int? Saturday
		{
			get
			{
				return m_saturday;
			}
			set
			{
				m_saturday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Saturday TimeType value
		/// </summary>
		public TimeType? SaturdayType
		{
			get
			{
				return m_saturdayType;
			}
			set
			{
				m_saturdayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Sunday value
		/// </summary>
		public int? Sunday
		{
			get
			{
				return m_sunday;
			}
			set
			{
				m_sunday = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy Sunday TimeType value
		/// </summary>
		public TimeType? SundayType
		{
			get
			{
				return m_sundayType;
			}
			set
			{
				m_sundayType = value;			
			}
		}

		/// <summary>
		/// Get/sets the UsagePolicy timestamp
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
        /// Get/sets the UsagePolicy hash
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
        /// Returns the allowance for the given day in minutes, or null when that day has no count.
        /// Only TimeType.Hours is converted; any other unit, including a null TimeType, returns the
        /// count unchanged as minutes.
        /// </summary>
        public int? GetAllowedPlayingTime(DayOfWeek day)
        {
            if (day == DayOfWeek.Monday)
            {
                if (m_monday.HasValue == true)
                {
                    // Comparing a null TimeType with an enum value gives false, so an unset unit
                    // falls through to the raw count. Example: Monday = 2 with Hours gives 120;
                    // Monday = 45 with Minutes gives 45.
                    if (m_mondayType == TimeType.Hours)
                        return m_monday.Value * 60;

                    return m_monday.Value;
                }
            }
            else if (day == DayOfWeek.Tuesday)
            {
                if (m_tuesday.HasValue == true)
                {
                    if (m_tuesdayType == TimeType.Hours)
                        return m_tuesday * 60;

                    return m_tuesday;
                }
            }
            else if (day == DayOfWeek.Wednesday)
            {
                if (m_wednesday.HasValue == true)
                {
                    if (m_wednesdayType == TimeType.Hours)
                        return m_wednesday * 60;

                    return m_wednesday;
                }
            }
            else if (day == DayOfWeek.Thursday)
            {
                if (m_thursday.HasValue == true)
                {
                    if (m_thursdayType == TimeType.Hours)
                        return m_thursday * 60;

                    return m_thursday;
                }
            }
            else if (day == DayOfWeek.Friday)
            {
                if (m_friday.HasValue == true)
                {
                    if (m_fridayType == TimeType.Hours)
                        return m_friday * 60;

                    return m_friday;
                }
            }
            else if (day == DayOfWeek.Saturday)
            {
                if (m_saturday.HasValue == true)
                {
                    if (m_saturdayType == TimeType.Hours)
                        return m_saturday * 60;

                    return m_saturday;
                }
            }
            else if (day == DayOfWeek.Sunday)
            {
                if (m_sunday.HasValue == true)
                {
                    if (m_sundayType == TimeType.Hours)
                        return m_sunday * 60;

                    return m_sunday;
                }
            }

            // Reached when the day's count is unset, or when day is not one of the seven DayOfWeek
            // values.
            return null;
        }

        
        /// <summary>
        /// Builds the text that ComputeHash and IsHashValid hash
        /// </summary>
        private string GetHashText()
        {
            // The hash input is the user name, then for each day, Monday to Sunday, a separator and,
            // when the count has a value, the count and its TimeType, so that no two schedules give
            // the same text. Id, the dates and Timestamp are not part of it. Changing this order or
            // adding a field alters every result, so previously stored Hash values would stop
            // verifying.
            StringBuilder sb = new StringBuilder();
            
            if (this.m_userName != null) 
                sb.Append(this.m_userName);
            // Invariant culture keeps the digits the same whatever the current thread culture is,
            // so a hash computed under one locale still verifies under another.
            sb.Append('|');
            if (m_monday.HasValue == true) 
                sb.Append(m_monday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_mondayType);
            sb.Append('|');
            if (m_tuesday.HasValue == true) 
                sb.Append(m_tuesday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_tuesdayType);
            sb.Append('|');
            if (m_wednesday.HasValue == true) 
                sb.Append(m_wednesday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_wednesdayType);
            sb.Append('|');
            if (m_thursday.HasValue == true) 
                sb.Append(m_thursday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_thursdayType);
            sb.Append('|');
            if (m_friday.HasValue == true) 
                sb.Append(m_friday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_fridayType);
            sb.Append('|');
            if (m_saturday.HasValue == true) 
                sb.Append(m_saturday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_saturdayType);
            sb.Append('|');
            if (m_sunday.HasValue == true) 
                sb.Append(m_sunday.Value.ToString(CultureInfo.InvariantCulture)).Append(m_sundayType);
                         
            // The algorithm name here must match the one IsHashValid passes to VerifyHash.
            return sb.ToString();
        }

        /// <summary>
        /// Returns a hash to validate changes in the UsagePolicy object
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
            // A policy with no stored hash is treated as invalid rather than as unchecked.
            if (this.m_hash == null)
                return false;

            // Recomputes from the current fields, so any change to the user name or a day count
            // after Hash was set makes this return false.
            return AlbeZo.WelteDor.Common.Hash.VerifyHash(GetHashText(), "SHA256", m_hash);
        }
    }
}
