// Stand-in for the GartaTro backend's database: one JSON data file in the data folder (first copied from
// the embedded seed.json), which the routes read and change; photos and uploaded log files sit beside it.
namespace Server
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// In place of a database there is one JObject in memory. Callers lock Gate around every read
    /// or change. Nothing reaches the file until Save, which rewrites the whole file each time.
    /// </summary>
    public class Store
    {
        public readonly object Gate = new object();

        private readonly string file;

        public Store(string folder)
        {
            this.Folder = folder;
            this.file = Path.Combine(folder, "data.json");
            Directory.CreateDirectory(folder);
            if (File.Exists(this.file))
            {
                this.Data = Parse(File.ReadAllText(this.file));
                return;
            }

            using (var seed = new StreamReader(typeof(Store).Assembly.GetManifestResourceStream("Server.seed.json")))
            {
                this.Data = Parse(seed.ReadToEnd());
            }

            this.Data.Remove("_about");
            Stamp(this.Data, DateTime.UtcNow);

            // Seeded photos (file name: base64) are files beside the data, as uploaded ones are.
            Directory.CreateDirectory(Path.Combine(folder, "photos"));
            foreach (var photo in (this.Data["Photos"] as JObject ?? new JObject()).Properties())
            {
                File.WriteAllBytes(Path.Combine(folder, "photos", photo.Name), Convert.FromBase64String((string)photo.Value));
            }

            this.Data.Remove("Photos");
            this.Save();
        }

        public string Folder { get; }

        public JObject Data { get; }

        public static JObject Parse(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return JObject.Load(reader);
        }

        public static string Time(DateTime utc)
        {
            return utc.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        public static DateTimeOffset? ParseTime(JToken value)
        {
            return DateTimeOffset.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var time) ? time : (DateTimeOffset?)null;
        }

        public JArray List(string name)
        {
            if (!(this.Data[name] is JArray list))
            {
                this.Data[name] = list = new JArray();
            }

            return list;
        }

        public int NextId(string list, string idField)
        {
            return this.List(list).Select(x => (int?)x[idField] ?? 0).DefaultIfEmpty(0).Max() + 1;
        }

        public void Save()
        {
            File.WriteAllText(this.file + ".tmp", this.Data.ToString(Formatting.Indented));
            File.Move(this.file + ".tmp", this.file, true);
        }

        // Seed times are written relative to the copy: "XMinutesAgo": m becomes "X": copy time - m minutes,
        // and a sensor's ReadingValues (oldest first, ReadingEveryMinutes apart) become Readings ending now.
        private static void Stamp(JToken token, DateTime now)
        {
            if (token is JObject item)
            {
                foreach (var property in item.Properties().ToList())
                {
                    if (property.Name.EndsWith("MinutesAgo", StringComparison.Ordinal))
                    {
                        var name = property.Name.Substring(0, property.Name.Length - "MinutesAgo".Length);
                        item[name] = Time(now.AddMinutes(-(double)property.Value));
                        property.Remove();
                    }
                    else if (property.Name == "ReadingValues")
                    {
                        var values = (JArray)property.Value;
                        var every = (double)item["ReadingEveryMinutes"];
                        item["Readings"] = new JArray(values.Select((v, i) => new JObject
                        {
                            ["ReadingTime"] = Time(now.AddMinutes(-every * (values.Count - 1 - i))),
                            ["Value"] = v,
                        }));
                        property.Remove();
                        item.Remove("ReadingEveryMinutes");
                    }
                    else
                    {
                        Stamp(property.Value, now);
                    }
                }
            }
            else if (token is JArray list)
            {
                foreach (var child in list)
                {
                    Stamp(child, now);
                }
            }
        }
    }
}
