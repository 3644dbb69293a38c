// Stand-in for MiniJSON: hands the parsing on to System.Text.Json.
namespace MiniJSON
{
    using System.Linq;
    using System.Text.Json;

    /// <summary>
    /// Parses JSON into dictionaries, lists, strings, longs, doubles and booleans; null or
    /// malformed text gives null.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            try
            {
                return json == null ? null : Convert(JsonDocument.Parse(json).RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement element)
        {
            return element.ValueKind switch
            {
                JsonValueKind.Object => element.EnumerateObject().ToDictionary(property => property.Name, property => Convert(property.Value)),
                JsonValueKind.Array => element.EnumerateArray().Select(Convert).ToList(),
                JsonValueKind.String => element.GetString(),
                JsonValueKind.Number => element.TryGetInt64(out var number) ? (object)number : element.GetDouble(),
                JsonValueKind.True => true,
                JsonValueKind.False => false,
                _ => null
            };
        }
    }
}
