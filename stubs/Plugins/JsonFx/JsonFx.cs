// Stand-in for JsonFx (not its code): written from the game's calls; hands on to Newtonsoft.Json.
// Public fields are (de)serialized; empty text gives null, which the callers take as "no data"; text that is not
// JSON throws, as JsonFx does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        private class PublicFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(System.Type objectType)
            {
                return objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
            }
        }
    }

    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value))
                return default(T);
            return JsonConvert.DeserializeObject<T>(value, JsonWriter.Settings);
        }
    }
}
