// Stand-in for Xamarin.Essentials: Preferences, kept as JSON in preferences.json in the app's data folder
// so they survive a restart. Get/Set for bool, string and DateTime, ContainsKey and Remove.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Unlike Xamarin.Essentials, which keeps values in the platform's settings store, every call
    /// here rereads preferences.json and each change rewrites the whole file; only the bool, string
    /// and DateTime overloads exist, with no shared-name overloads and no Clear.
    /// </summary>
    public static class Preferences
    {
        private static readonly object locker = new object();

        private static string FilePath => Path.Combine(Platform.AppDataDirectory, "preferences.json");

        public static bool ContainsKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static void Remove(string key)
        {
            lock (locker)
            {
                var values = Load();
                if (values.Remove(key))
                {
                    Save(values);
                }
            }
        }

        public static string Get(string key, string defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static bool Get(string key, bool defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;
        }

        public static DateTime Get(string key, DateTime defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? DateTime.FromBinary(long.Parse(value, CultureInfo.InvariantCulture)) : defaultValue;
        }

        public static void Set(string key, string value)
        {
            if (value == null)
            {
                Remove(key);
                return;
            }

            Put(key, value);
        }

        public static void Set(string key, bool value)
        {
            Put(key, value.ToString());
        }

        public static void Set(string key, DateTime value)
        {
            Put(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
        }

        private static void Put(string key, string value)
        {
            lock (locker)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
        }

        private static Dictionary<string, string> Load()
        {
            lock (locker)
            {
                return File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
            }
        }

        private static void Save(Dictionary<string, string> values)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
