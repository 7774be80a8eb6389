using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GartaTro
{
    public static class ObjectExtensions
    {
        private static readonly JsonSerializerSettings copySettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ContractResolver = new CopyContractResolver()
        };

        /// <summary>
        /// Deep copy through JSON: every public property is copied, [JsonIgnore] ones too (a log's PhotoModel),
        /// and list items keep their own types (a List of IBaseListDisplayModel).
        /// </summary>
        public static T Copy<T>(this T source)
        {
            // Auto writes a $type name only where a runtime type differs from the declared one,
            // including the root against T, so the copy keeps derived types. A null source comes
            // back as default(T).
            var json = JsonConvert.SerializeObject(source, typeof(T), copySettings);
            return JsonConvert.DeserializeObject<T>(json, copySettings);
        }

        private class CopyContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Clearing Ignored makes members marked [JsonIgnore] serialize too. Members left
                // out by Json.NET's other rules stay out.
                property.Ignored = false;
                return property;
            }
        }
    }
}
