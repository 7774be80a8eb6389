/*
 * Key-value preference store with string and DateTime overloads of Get and Set; each Get takes a
 * default value.
 */
using System;

namespace GartaTro.Core
{
    public interface IPreferences
    {
        string Get(string key, string defaultValue);

        DateTime Get(string key, DateTime defaultValue);

        void Set(string key, string value);

        void Set(string key, DateTime value);

        bool ContainsKey(string key);

        void Remove(string key);
    }
}
