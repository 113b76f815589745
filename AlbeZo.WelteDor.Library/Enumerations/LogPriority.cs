/*
 * Three log levels, Low through High, valued 0 to 2 by default.
 */
namespace AlbeZo.WelteDor.Library.Enumerations
{
    public enum LogPriority
    {
        Low,
        Medium,
        High
    }
}
