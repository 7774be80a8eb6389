/*
 * Compares DateTimes by date or by time of day alone, and turns a TimeSpan into a UTC expiry
 * instant clamped to the DateTime range.
 */
using System;

namespace GartaTro.Extensions
{
    public static class DateTimeExtensions
    {
        public static int CompareOnlyDate(this DateTime firstDate, DateTime secondDate)
        {
            return firstDate.Date.CompareTo(secondDate.Date);
        }

        public static int CompareOnlyTime(this DateTime firstDate, DateTime secondDate)
        {
            return firstDate.TimeOfDay.CompareTo(secondDate.TimeOfDay);
        }

        public static DateTime GetExpiration(this TimeSpan timeSpan)
        {
            try
            {
                return DateTime.UtcNow.Add(timeSpan);
            }
            catch
            {
                // Add throws when the result falls outside the DateTime range, so a negative span
                // clamps to MinValue and any other span to MaxValue.
                if (timeSpan.Ticks < 0)
                    return DateTime.MinValue;

                return DateTime.MaxValue;
            }
        }
    }
}
