// Stand-in for MonkeyCache.LiteDB: Barrel, keeping each key's JSON and expiry in a LiteDB file
// (<ApplicationId>/Barrel.db in the app's data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LiteDB;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace MonkeyCache.LiteDB
{
    public class Barrel : IBarrel
    {
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private static Barrel current;

        private readonly string path;
        private readonly LiteDatabase database;
        private readonly ILiteCollection<Banana> bananas;

        private Barrel(string path)
        {
            this.path = path;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            database = new LiteDatabase(path);
            bananas = database.GetCollection<Banana>();
        }

        public static string ApplicationId { get; set; }

        public static IBarrel Current
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ApplicationId))
                {
                    throw new ArgumentException("You must set a ApplicationId for MonkeyCache by using Barrel.ApplicationId.");
                }

                var path = Path.Combine(Platform.AppDataDirectory, ApplicationId, "Barrel.db");
                // A changed ApplicationId reopens the database at the new path here, while
                // MonkeyCache itself creates Current once and keeps that instance.
                if (current?.path != path)
                {
                    current?.database.Dispose();
                    current = new Barrel(path);
                }

                return current;
            }
        }

        public void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("Key can not be null or empty.", nameof(key));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data), "Data can not be null.");
            }

            bananas.Upsert(new Banana
            {
                Id = key,
                Contents = data as string ?? JsonConvert.SerializeObject(data, jsonSerializationSettings ?? jsonSettings),
                ETag = eTag,
                ExpirationTicks = DateTime.UtcNow.Add(expireIn).Ticks
            });
        }

        public T Get<T>(string key, JsonSerializerSettings jsonSettings = null)
        {
            var banana = bananas.FindById(key);
            if (banana == null)
            {
                return default(T);
            }

            if (typeof(T) == typeof(string))
            {
                return (T)(object)banana.Contents;
            }

            return JsonConvert.DeserializeObject<T>(banana.Contents, jsonSettings ?? Barrel.jsonSettings);
        }

        public bool Exists(string key)
        {
            return bananas.FindById(key) != null;
        }

        public IEnumerable<string> GetKeys(CacheState state = CacheState.Active)
        {
            var now = DateTime.UtcNow.Ticks;
            return bananas.FindAll()
                .Where(b => (state.HasFlag(CacheState.Active) && b.ExpirationTicks >= now) || (state.HasFlag(CacheState.Expired) && b.ExpirationTicks < now))
                .Select(b => b.Id)
                .ToList();
        }

        public void Empty(params string[] key)
        {
            foreach (var k in key)
            {
                bananas.Delete(k);
            }
        }

        public void EmptyExpired()
        {
            var now = DateTime.UtcNow.Ticks;
            bananas.DeleteMany(b => b.ExpirationTicks < now);
        }

        public void EmptyAll()
        {
            bananas.DeleteAll();
        }
    }

    internal class Banana
    {
        public string Id { get; set; }

        public string Contents { get; set; }

        public string ETag { get; set; }

        public long ExpirationTicks { get; set; }
    }
}
