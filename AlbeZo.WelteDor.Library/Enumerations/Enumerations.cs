using AlbeZo.WelteDor.Common;

namespace AlbeZo.WelteDor.Library.Enumerations
{
	/// <summary>
	/// Categories are strings rather than an enum, so each value is its own text. Constants are
	/// compiled into callers, so changing one means rebuilding those callers.
	/// </summary>
	public class LogCategories
	{
		public const string General = "General";
		public const string Ratings = "Ratings";
		public const string Usage = "Usage";
		public const string Banned = "Banned";
		public const string Time = "Time";
		public const string System = "System";
		public const string Security = "Security";
		public const string Advisor = "Advisor";
		public const string Sentinel = "Sentinel";
		public const string Watchdog = "Watchdog";
		public const string Manager = "Manager";
		public const string Games = "Games";
	}

	/// <summary>
	/// Enumerates the priority levels for logging
	/// </summary>
	public enum LogPriorities
	{
		/// <summary>
		/// The inconsequential, quick, single execution entries.
		/// </summary>
		Low,
		/// <summary>
		/// Major events - runs, stops, starts.
		/// </summary>
		Medium,
		/// <summary>
		/// Reserved for only the most important of tasks
		/// </summary>
		High,
	}

	/// <summary>
	/// The ratings types available in GamerShield
	/// </summary>
	public enum RatingTypes
	{
		/// <summary>
		/// ESRB 'Early Childhood' ratings
		/// </summary>
		EarlyChildhood,
		/// <summary>
		/// ESRB 'Everyone' ratings
		/// </summary>
		Everyone,
		/// <summary>
		/// ESRB 'Everyone 10+' ratings
		/// </summary>
		Everyone10Plus,
		/// <summary>
		/// ESRB 'Teen' ratings
		/// </summary>
		Teen,
		/// <summary>
		/// ESRB 'Mature' ratings
		/// </summary>
		Mature,
		/// <summary>
		/// ESRB 'Adults Only' ratings
		/// </summary>
		AdultsOnly,
		/// <summary>
		/// Games that have yet to be rated by ESRB
		/// </summary>
		RatingPending,
		/// <summary>
		/// Games whose ratings can't be determined
		/// </summary>
		Unknown,
	}

	/// <summary>
	/// Units a time limit can be given in. By position Minutes is 0 and Hours is 1, so reordering
	/// changes their numeric values.
	/// </summary>
	public enum TimeTypes
	{
		Minutes,
		Hours,
	}

}
