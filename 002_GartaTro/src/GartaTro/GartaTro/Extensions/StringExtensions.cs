/*
 * Builds comma-joined cache keys such as "Sites,5" and log lines of the form "page : message,
 * attributes".
 */
using System.Linq;

namespace GartaTro.Extensions
{
    public static class StringExtensions
    {
        public static string GenerateCacheKey(this string prefix, string arg)
        {
            return prefix + "," + arg;
        }

        public static string GenerateCacheKey(this string prefix, int arg)
        {
            return $"{prefix},{arg}";
        }

        public static string LogEvent(this string pageName,string msg,string attribute="")
        {
            // With the default attribute the line ends in ", ", as in "Home : Loaded, ".
            return $"{pageName} : {msg}, {attribute}";
        }
		public static string LogEvent(this string pageName,string msg,params string[] attributes)
        {
            // Attributes are joined by commas without spaces.
            return $"{pageName} : {msg}, {string.Join(",", attributes)}";
        }
	}
}
