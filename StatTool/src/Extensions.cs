using System;

namespace StatTool
{
    /// <summary>
    /// Class of extensions
    /// </summary>
    static class Extensions
    {
        public static DateTime ToDateTime(this uint unixTime)
        {
            DateTime utcReference = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Seconds times 10,000,000 gives ticks; e.g. 86400 becomes 864,000,000,000 ticks, one
            // day after the epoch.
            long unixTimeSpan = unixTime * 10000000L;
            return new DateTime(utcReference.Ticks + unixTimeSpan, DateTimeKind.Utc);
        }

        public static TimeSpan ToTimeSpan(this uint unixTime)
        {
            return TimeSpan.FromSeconds(unixTime);
        }

        public static uint ToUnixTime(this DateTime dateTime)
        {
            // A local DateTime is converted to UTC before it is measured against this reference;
            // the cast truncates fractions and wraps for dates outside the uint range.
            DateTime utcReference = new DateTime(1970, 1, 1);
            TimeSpan utcSpan = (dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime) - utcReference;
            return (uint)utcSpan.TotalSeconds;
        }

        public static string RemoveCrlfFromString(this string input)
        {
            return string.IsNullOrEmpty(input) ? input : input.Replace("\n", "").Replace("\r", "");
        }
    }
}
