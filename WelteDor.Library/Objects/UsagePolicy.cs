/*
 * Holds one user's weekly play allowance: a count and a unit for each day, plus a stored hash for
 * detecting changes. GetAllowedPlayingTime turns a day's count into minutes, and multiplies only
 * when the unit is Hours. ComputeHash writes the user name and the seven day slots as delimited
 * text and hashes it with SHA256. IsHashValid compares that result with Hash, so Hash must come
 * from an earlier ComputeHash call for the check to pass. Start and end dates, Id and TimeStamp
 * are carried along but play no part in either calculation.
 */
using System;
using System.Text;
using WelteDor.Library.Enumerations;

namespace WelteDor.Library.Objects
{
    public class UsagePolicy
    {
        #region Members
        /// <summary>
        /// The fields are protected, so a derived class can change them directly without going
        /// through the properties; such a change still alters the ComputeHash result whenever it
        /// touches the user name or a day.
        /// </summary>
        protected int? m_id;
        protected string m_username;
        protected DateTime? m_startDate;
        protected DateTime? m_endDate;
        /// <summary>
        /// Each day is a count followed by its unit. A null count means the day has no value, and
        /// GetAllowedPlayingTime returns null for it whatever the unit holds.
        /// </summary>
        protected int? m_monday;
        protected TimeTypes? m_mondayType;
        protected int? m_tuesday;
        protected TimeTypes? m_tuesdayType;
        protected int? m_wednesday;
        protected TimeTypes? m_wednesdayType;
        protected int? m_thursday;
        protected TimeTypes? m_thursdayType;
        protected int? m_friday;
        protected TimeTypes? m_fridayType;
        protected int? m_saturday;
        protected TimeTypes? m_saturdayType;
        protected int? m_sunday;
        protected TimeTypes? m_sundayType;
        protected DateTime? m_timeStamp;
        protected string m_hash;
        #endregion

        #region Properties
        /// <summary>
        /// Primary key
        /// </summary>
        public int? Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// The username of the account the policy is associated with
        /// </summary>
        public string Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        public DateTime? StartDate
        {
            get { return m_startDate; }
            set { m_startDate = value; }
        }

        public DateTime? EndDate
        {
            get { return m_endDate; }
            set { m_endDate = value; }
        }

        public int? Monday
        {
            get { return m_monday; }
            set { m_monday = value; }
        }

        public TimeTypes? MondayType
        {
            get { return m_mondayType; }
            set { m_mondayType = value; }
        }

        public int? Tuesday
        {
            get { return m_tuesday; }
            set { m_tuesday = value; }
        }

        public TimeTypes? TuesdayType
        {
            get { return m_tuesdayType; }
            set { m_tuesdayType = value; }
        }

        public int? Wednesday
        {
            get { return m_wednesday; }
            set { m_wednesday = value; }
        }

        public TimeTypes? WednesdayType
        {
            get { return m_wednesdayType; }
            set { m_wednesdayType = value; }
        }

        public int? Thursday
        {
            get { return m_thursday; }
            set { m_thursday = value; }
        }

        public TimeTypes? ThursdayType
        {
            get { return m_thursdayType; }
            set { m_thursdayType = value; }
        }

        public int? Friday
        {
            get { return m_friday; }
            set { m_friday = value; }
        }

        public TimeTypes? FridayType
        {
            get { return m_fridayType; }
            set { m_fridayType = value; }
        }

        public int? Saturday
        {
            get { return m_saturday; }
            set { m_saturday = value; }
        }

        public TimeTypes? SaturdayType
        {
            get { return m_saturdayType; }
            set { m_saturdayType = value; }
        }

        public int? Sunday
        {
            get { return m_sunday; }
            set { m_sunday = value; }
        }

        public TimeTypes? SundayType
        {
            get { return m_sundayType; }
            set { m_sundayType = value; }
        }

        public DateTime? TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        public string Hash
        {
            get { return m_hash; }
            set { m_hash = value; }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Returns the chosen day's allowance in minutes, or null when that day's count is unset.
        /// </summary>
        public int? GetAllowedPlayingTime(DayOfWeek day)
        {
            switch (day)
            {
                case DayOfWeek.Monday:

                    if (m_monday != null)
                    {
                        // Only an Hours unit multiplies; a Minutes or null unit returns the count
                        // unchanged. Example: Monday = 2 with Hours gives 120, and Monday = 45
                        // with a null unit gives 45.
                        if (m_mondayType == TimeTypes.Hours && m_mondayType != null)
                            return m_monday * 60;

                        return m_monday;
                    }

                    break;

                case DayOfWeek.Tuesday:

                    if (m_tuesday != null)
                    {
                        if (m_tuesdayType == TimeTypes.Hours && m_tuesdayType != null)
                            return m_tuesday * 60;

                        return m_tuesday;
                    }

                    break;

                case DayOfWeek.Wednesday:

                    if (m_wednesday != null)
                    {
                        if (m_wednesdayType == TimeTypes.Hours && m_wednesdayType != null)
                            return m_wednesday * 60;

                        return m_wednesday;
                    }

                    break;

                case DayOfWeek.Thursday:

                    if (m_thursday != null)
                    {
                        if (m_thursdayType == TimeTypes.Hours && m_thursdayType != null)
                            return m_thursday * 60;

                        return m_thursday;
                    }

                    break;

                case DayOfWeek.Friday:

                    if (m_friday != null)
                    {
                        if (m_fridayType == TimeTypes.Hours && m_fridayType != null)
                            return m_friday * 60;

                        return m_friday;
                    }

                    break;

                case DayOfWeek.Saturday:

                    if (m_saturday != null)
                    {
                        if (m_saturdayType == TimeTypes.Hours && m_saturdayType != null)
                            return m_saturday * 60;

                        return m_saturday;
                    }

                    break;

                case DayOfWeek.Sunday:

                    if (m_sunday != null)
                    {
                        if (m_sundayType == TimeTypes.Hours && m_sundayType != null)
                            return m_sunday * 60;

                        return m_sunday;
                    }

                    break;
            }

            // Reached when the chosen day's count is null, or when day is not one of the seven
            // DayOfWeek values.
            return null;
        }

        /// <summary>
        /// Generates a UsagePolicy hash
        /// </summary>
        /// <returns></returns>
        public string ComputeHash()
        {
            StringBuilder structure;

            // Without a user name no text is built and the method returns null. IsHashValid then
            // sees a mismatch, because it only compares when Hash is non-null.
            if (m_username != null)
            {
                structure = new StringBuilder();

                structure.Append(m_username);
                
                // A separator goes before every day even when that day's count is unset, so each
                // value keeps its own slot. With user name kid, Monday = 2 in Hours gives
                // "kid|2Hours||||||", while Tuesday = 2 in Hours gives "kid||2Hours|||||".
                structure.Append('|');
                // The unit is appended by its enum name, such as Hours. A null unit appends
                // nothing, so a count with no unit gives different text from the same count in
                // Hours.
                if (m_monday != null)
                    structure.Append(m_monday.Value.ToString()).Append(m_mondayType);
                structure.Append('|');
                if (m_tuesday != null)
                    structure.Append(m_tuesday.Value.ToString()).Append(m_tuesdayType);
                structure.Append('|');
                if (m_wednesday != null)
                    structure.Append(m_wednesday.Value.ToString()).Append(m_wednesdayType);
                structure.Append('|');
                if (m_thursday != null)
                    structure.Append(m_thursday.Value.ToString()).Append(m_thursdayType);
                structure.Append('|');
                if (m_friday != null)
                    structure.Append(m_friday.Value.ToString()).Append(m_fridayType);
                structure.Append('|');
                if (m_saturday != null)
                    structure.Append(m_saturday.Value.ToString()).Append(m_saturdayType);
                structure.Append('|');
                if (m_sunday != null)
                    structure.Append(m_sunday.Value.ToString()).Append(m_sundayType);

                // The algorithm name is passed to Common.Hash together with a null third argument.
                // Changing the text layout above, or this name, changes every result, so
                // previously stored Hash values would stop matching.
                return Common.Hash.ComputeHash(structure.ToString(), "SHA256", null);
            }

            return null;
        }

        /// <summary>
        /// Checks to make sure the hashes are the same
        /// </summary>
        /// <returns></returns>
        public bool IsHashValid()
        {
            // A null Hash always fails, so a policy that was never hashed counts as invalid.
            if (m_hash != null)
            {
                // This is plain string equality against a fresh ComputeHash. A change to the user
                // name, or to any day's count or unit, alters the hashed text. Changes to the
                // dates, Id or TimeStamp do not affect the comparison, because those fields are
                // not in the text.
                if (m_hash == ComputeHash())
                    return true;
            }

            return false;
        }
        #endregion
    }
}
