/*
 * Two time units, Minutes (0) and Hours (1), for expressing durations.
 */
namespace AlbeZo.WelteDor.Library.Enumerations
{
    public enum TimeType
    {
        Minutes,
        Hours
    }
}
