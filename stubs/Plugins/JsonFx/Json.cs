// Stand-in for JsonFx 1.x (JsonFx.Json.JsonReader/JsonWriter), handing on to System.Text.Json: public fields and read-write properties, enums by name.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonSerializer.Deserialize<T>(value, JsonWriter.Options);
        }
    }

    public class JsonWriter
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            IgnoreReadOnlyFields = true,
            IgnoreReadOnlyProperties = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, Options);
        }
    }
}
