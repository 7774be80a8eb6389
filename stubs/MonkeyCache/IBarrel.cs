// Stand-in for MonkeyCache: the barrel interface and the cache states of its keys.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MonkeyCache
{
    [Flags]
    public enum CacheState
    {
        None = 0,
        Expired = 1,
        Active = 2
    }

    public interface IBarrel
    {
        void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null);

        T Get<T>(string key, JsonSerializerSettings jsonSettings = null);

        bool Exists(string key);

        IEnumerable<string> GetKeys(CacheState state = CacheState.Active);

        void Empty(params string[] key);

        void EmptyExpired();

        void EmptyAll();
    }
}
