using System.Collections.Generic;
using System.Text;
using System.Web; //UrlEncode found in HttpUtility

namespace GartaTro.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Converts all key-value pairs in a dictionary to a query string for web.
        /// </summary>
        public static string ToQueryString(this Dictionary<string, string> dictionary)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Puts '&' only between pairs, never first; an empty dictionary returns an empty
            // string.
            bool first = true;
            foreach (var item in dictionary)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    stringBuilder.Append("&");
                }

                // Encoding keeps an '&' or '=' inside a key or value from splitting the pairs.
                stringBuilder.Append(HttpUtility.UrlEncode(item.Key));
                stringBuilder.Append("=");
                stringBuilder.Append(HttpUtility.UrlEncode(item.Value));
            }
            return stringBuilder.ToString();
        }
    }
}
