/*
 * Implements IPreferences by passing each call straight to the Xamarin.Essentials Preferences
 * store, with string and DateTime overloads for reads and writes.
 */
using System;
using Xamarin.Essentials;

namespace GartaTro.Core
{
    /// <summary>
    /// Application preferences kept in the device preferences store.
    /// </summary>
    public class DevicePreferences : IPreferences
    {
        public string Get(string key, string defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        /// <summary>
        /// The given default comes back when the key has no stored value.
        /// </summary>
        public DateTime Get(string key, DateTime defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        public void Set(string key, string value)
        {
            Preferences.Set(key, value);
        }

        public void Set(string key, DateTime value)
        {
            Preferences.Set(key, value);
        }

        /// <summary>
        /// Lets a caller tell a stored value apart from the default, which Get alone can't do.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return Preferences.ContainsKey(key);
        }

        public void Remove(string key)
        {
            Preferences.Remove(key);
        }
    }
}
