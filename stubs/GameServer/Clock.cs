// Stand-in for the game server's clock: the real clock, or one started at the time given by --clock.
using System;

namespace ServerStandIn
{
    public static class Clock
    {
        public static TimeSpan Offset;

        public static DateTime UtcNow { get { return DateTime.UtcNow + Offset; } }

        public static DateTime Now { get { return DateTime.Now + Offset; } }

        public static DateTimeOffset Unix { get { return DateTimeOffset.UtcNow + Offset; } }

        /// <summary>Today as yyyyMMdd (UTC), the day the daily counts of the guild, arena and battlefield systems keep.</summary>
        public static int Day { get { return int.Parse(UtcNow.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture); } }
    }
}
