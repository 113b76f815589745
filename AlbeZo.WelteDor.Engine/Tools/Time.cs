namespace AlbeZo.WelteDor.Engine.Tools
{
    /// <summary>
    /// Converts between minutes and milliseconds; zero and negative input always give 0.
    /// </summary>
    public class Time
    {
        /// <summary>
        /// Converts minutes to milliseconds.
        /// </summary>
        /// <param name="minutes">A value representing some number of minutes.</param>
        /// <returns></returns>
        public static int MinutesToMilliseconds(int minutes)
        {
            // Overflows int above 35791 minutes, for example 35792 * 60000 exceeds int.MaxValue.
            if (minutes > 0)
                return minutes * 60000;
            else
                return 0;
        }

        /// <summary>
        /// Converts milliseconds to minutes.
        /// </summary>
        /// <param name="milliseconds">A value representing some number of milliseconds.</param>
        /// <returns></returns>
        public static int MillisecondsToMinutes(int milliseconds)
        {
            // Integer division truncates, so 119999 ms gives 1 minute.
            if (milliseconds > 0)
                return milliseconds / 60000;
            else
                return 0;
        }
    }
}
