/*
 * Provides twelve category names as string constants, each spelled the same as its constant name.
 */
namespace AlbeZo.WelteDor.Library.Enumerations
{
	public class LogCategory
	{
		/// <summary>
		/// Const values are copied into calling code when it compiles, so changing a value means
		/// rebuilding its callers.
		/// </summary>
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
}
