using System;

namespace LorroMex.Helper
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// "hh:mm:ss" with whole hours, so 26 hours show as "26:00:00".
        /// </summary>
        public static string ToHourMinuteSecondsString(this TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
