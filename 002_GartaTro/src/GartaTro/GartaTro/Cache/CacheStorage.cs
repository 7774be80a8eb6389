/*
 * Wraps the MonkeyCache LiteDB barrel behind ICacheStorage. The constructor names the store, then
 * every method calls Barrel.Current synchronously and returns a task that has already completed.
 * Values are JSON-serialized with optional per-call settings and expire after 30 days unless
 * another span is given.
 */
using MonkeyCache;
using MonkeyCache.LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GartaTro.Cache
{
    /// <summary>
    /// Keeps cached data in the MonkeyCache barrel (LiteDB file of the app).
    /// </summary>
    public class CacheStorage : ICacheStorage
    {
        private static readonly TimeSpan DefaultExpiry = TimeSpan.FromDays(30);

        public CacheStorage()
        {
            // This sets a static value, so it must run before any use of Barrel.Current, and it
            // applies to every barrel user in the process.
            Barrel.ApplicationId = GlobalConstants.ApplicationDbId;
        }

        public Task<T> GetByKeyAsync<T>(string key, JsonSerializerSettings jsonSettings = null)
        {
            if (!Barrel.Current.Exists(key))
            {
                // A missing key yields default(T): null for reference types, 0 for int.
                return Task.FromResult(default(T));
            }

            return Task.FromResult(Barrel.Current.Get<T>(key, jsonSettings));
        }

        public Task<bool> SaveAsync<T>(string key, T data, JsonSerializerSettings jsonSettings = null, TimeSpan? expirySpan = null)
        {
            Barrel.Current.Add(key, data, expirySpan ?? DefaultExpiry, null, jsonSettings);
            return Task.FromResult(true);
        }

        public void ClearByKey(string[] key)
        {
            Barrel.Current.Empty(key);
        }

        public void ClearAll()
        {
            Barrel.Current.EmptyAll();
        }

        /// <summary>
        /// By default this lists only expired keys; pass CacheState.Active to get the live ones.
        /// </summary>
        public Task<List<string>> GetAllKeysAsync(CacheState cacheState = CacheState.Expired)
        {
            return Task.FromResult(Barrel.Current.GetKeys(cacheState).ToList());
        }

        public Task RemoveExpiredAsync()
        {
            Barrel.Current.EmptyExpired();
            return Task.CompletedTask;
        }
    }
}
