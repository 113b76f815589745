/*
 * Lists the categories a log entry can have, each tied through a LocalizedDescription attribute to
 * a text key in _LIBRARY_TEXTS. Values are grouped in blocks of one hundred: 0 system, 100 rating,
 * 200 usage, 300 banned, 400 time, 500 security, 600 game. Within a block, the round value is the
 * general category and the values after it are more specific kinds.
 */
using AlbeZo.WelteDor.Library.Properties;

namespace AlbeZo.WelteDor.Library.Enumerations
{
	/// <summary>
	/// Every member has an explicit number, so reordering or inserting members leaves the existing
	/// numbers unchanged.
	/// </summary>
	public enum LogType : int
	{
        /// <summary>
        /// Zero is the default of any enum, so an unassigned LogType field reads as System.
        /// </summary>
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_SYSTEM")]
		System = 0,

        /// <summary>
        /// The rating, usage, banned and time blocks share one layout: +1 violation, +2 start/stop,
        /// +3 policy add, +4 policy delete, +5 policy update. For example, UsagePolicyDel is 200 +
        /// 4 = 204.
        /// </summary>
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING")]
		Rating = 100,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING_VIOLATION")]
		RatingViolation = 101,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING_START_STOP")]
		RatingStartStop = 102,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING_POLICY_ADD")]
		RatingPolicyAdd = 103,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING_POLICY_DEL")]
		RatingPolicyDel = 104,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_RATING_POLICY_UP")]
		RatingPolicyUp = 105,
		
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE")]
		Usage = 200,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE_VIOLATION")]
		UsageViolation = 201,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE_START_STOP")]
		UsageStartStop = 202,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE_POLICY_ADD")]
		UsagePolicyAdd = 203,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE_POLICY_DEL")]
		UsagePolicyDel = 204,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_USAGE_POLICY_UP")]
		UsagePolicyUp = 205,
		
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED")]
		Banned = 300,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED_VIOLATION")]
		BannedViolation = 301,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED_START_STOP")]
		BannedStartStop = 302,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED_POLICY_ADD")]
		BannedPolicyAdd = 303,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED_POLICY_DEL")]
		BannedPolicyDel = 304,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_BANNED_POLICY_UP")]
		BannedPolicyUp = 305,
		
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME")]
		Time = 400,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME_VIOLATION")]
		TimeViolation = 401,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME_START_STOP")]
		TimeStartStop = 402,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME_POLICY_ADD")]
		TimePolicyAdd = 403,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME_POLICY_DEL")]
		TimePolicyDel = 404,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_TIME_POLICY_UP")]
		TimePolicyUp = 405,
		
        /// <summary>
        /// The security block has only one specific kind, at 501.
        /// </summary>
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_SECURITY")]
		Security = 500,


        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_SECURITY_INVALID_LOGON")]
		InvalidLogOn = 501,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_GAME")]
		Game = 600,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_GAME_INVALID")]
		GameInvalid = 601,

        /// <summary>
        /// The text key ends in ADD while the member is named GameNew, so search for the key text,
        /// not the member name, when editing texts.
        /// </summary>
        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_GAME_ADD")]
        GameNew = 602,

        [LocalizedDescription(typeof(_LIBRARY_TEXTS), "LOGTYPE_GAME_DELETE")]
        GameDelete = 603
	}
}
