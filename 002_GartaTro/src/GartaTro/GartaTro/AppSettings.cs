/*
 * Loads configuration from an embedded JSON resource, or from a JObject passed in, and answers
 * lookups by colon-separated paths through nested objects. A miss comes back as null inside the
 * class, and the public members replace it with a default: true for booleans and an empty string
 * for text.
 */
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.IO;

namespace GartaTro
{
    public class AppSettings : IAppSettings
    {
        private JObject _data;
        private const string Namespace = "GartaTro";
        private const string FileName = "appsettings.json";
        public AppSettings()
        {
            try
            {
                var assembly = typeof(AppSettings).GetTypeInfo().Assembly;
                // The resource name joins namespace and file name with a dot; if no such resource
                // exists the stream is null, the StreamReader constructor throws, and the catch
                // rethrows it.
                var stream = assembly.GetManifestResourceStream($"{Namespace}.{FileName}");
                using (var reader = new StreamReader(stream))
                {
                    _data = JObject.Parse(reader.ReadToEnd());
                }
            }
            catch (System.Exception)
            {
                // Throw the exception
                throw;
            }
        }

        public AppSettings(JObject data)
        {
            _data = data;
        }

        /// <summary>
        /// Splits on ':' and indexes one level per segment, so "Auth:ClientId" reads
        /// _data["Auth"]["ClientId"]. A missing middle key leaves result null and the next index
        /// throws, which the catch turns into null.
        /// </summary>
        private JToken GetNode(string name)
        {
            try
            {
                var keys = name.Split(':');

                JToken result = _data[keys[0]];

                for (int i = 1; i < keys.Length; ++i)
                {
                    result = result[keys[i]];
                }
                return result;
            }
            catch (System.Exception)
            {
                // Absorb all errors and return a NULL
                return null;
            }
        }

        public bool GetBool(string key, bool defaultValue = true)
        {
            // A missing key yields true unless the caller passes another default; only the lookup
            // is guarded, so a present value that cannot convert to bool throws here.
            return GetNode(key)?.ToObject<bool>() ?? defaultValue;
        }

        public string this[string name]
        {
            get
            {
                var value = GetNode(name);
                if (value != null)
                {
                    return value.ToString();
                }

                return string.Empty;
            }
        }
    }
}
