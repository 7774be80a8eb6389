using GartaTro.Locale;
using System;

namespace GartaTro.Extensions
{
    /// <summary>
    /// This class contains extension to convert date in human readable time zone.
    /// </summary>
    public static class TimeAgoExtension
    {
        /// <summary>
        /// This method will return the date in human readable time format.
        /// </summary>
        /// <param name="dateTime">Datetime to be converted</param>
        /// <returns>returns the human readable dattime (eg : About a minutes ago)</returns>
        public static string TimeAgo(this DateTime dateTime)
        {
            string result = string.Empty;
            // Compares against local now, so dateTime must be local. A future date gives a
            // negative span and lands in the seconds branch.
            var timeSpan = DateTime.Now.Subtract(dateTime);

            if (timeSpan <= TimeSpan.FromSeconds(60))
            {
                result = $"{string.Format(Strings.TimeSpanInSecs, timeSpan.Seconds)}";
            }
            else if (timeSpan <= TimeSpan.FromMinutes(60))
            {
                // A Minutes part of 1 or less uses the fixed "about" text.
                result = timeSpan.Minutes > 1 ? $"{string.Format(Strings.TimeSpanInMins, timeSpan.Minutes)}" : Strings.TimeSpanAboutToMins;
            }
            else if (timeSpan <= TimeSpan.FromHours(24))
            {
                // An Hours part of 1 or less uses the fixed "about an hour" text.
                result = timeSpan.Hours > 1 ? $"{string.Format(Strings.TimeSpanInHours, timeSpan.Hours)}" : Strings.TimeSpanAboutAnHour;
            }
            else if (timeSpan <= TimeSpan.FromDays(30))
            {
                // A Days part of 1 or less uses the yesterday text.
                result = timeSpan.Days > 1 ? $"{string.Format(Strings.TimeSpanInDayAgo, timeSpan.Days)}" : Strings.TimeSpanInYesterday;
            }
            else if (timeSpan <= TimeSpan.FromDays(365))
            {
                // Months are counted in 30-day blocks, e.g. 95 days gives 3.
                result = timeSpan.Days > 30 ? $"{string.Format(Strings.TimeSpanInMonth, timeSpan.Days / 30)}" : Strings.TimeSpanAboutAMonth;
            }
            else
            {
                // Years are counted in 365-day blocks, e.g. 800 days gives 2.
                result = timeSpan.Days > 365 ? $"{string.Format(Strings.TimeSpanInYear, timeSpan.Days / 365)}" : Strings.TimeSpanAboutAYear;
            }

            return result;
        }
    }
}
