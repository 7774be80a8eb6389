/*
 * Key-value persistence contract: typed get and save with optional Json.NET settings and an
 * optional expiry span, clearing by key array or entirely, key listing filtered by MonkeyCache
 * CacheState (Expired by default), and removal of expired entries.
 */
using MonkeyCache;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GartaTro.Cache
{
    public interface ICacheStorage
    {
        Task<T> GetByKeyAsync<T>(string key, JsonSerializerSettings jsonSettings = null);

        Task<bool> SaveAsync<T>(string key, T data, JsonSerializerSettings jsonSettings = null, TimeSpan? expirySpan = null);

        void ClearByKey(string[] key);

        void ClearAll();

        Task<List<string>> GetAllKeysAsync(CacheState cacheState = CacheState.Expired);

        Task RemoveExpiredAsync();
    }
}
