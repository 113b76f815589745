/*
 * Enumerations with fixed integer values for game ratings, log entry kinds and time units.
 */
namespace WelteDor.Library.Enumerations
{
    /// <summary>
    /// Explicit values keep each number stable even if members are reordered.
    /// </summary>
    public enum RatingTypes
    {
        EarlyChildhood = 0,
        Everyone = 1,
        Everyone10Plus = 2,
        Teen = 3,
        Mature = 4,
        AdultsOnly = 5,
        RatingPending = 6,
        Unknown = 7
    }

    public enum LogType
    {
        System = 0,
        Rating = 1,
        Usage = 2,
        Banned = 3,
        Security = 4
    }

    public enum TimeTypes
    {
        Minutes = 0,
        Hours = 1
    }
}
