// Stand-in for the Facebook SDK's MiniJSON, handing on to System.Text.Json.
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null, as MiniJSON
        /// gives; null for text that is not JSON.
        /// </summary>
        public static object Deserialize(string pJson)
        {
            if (pJson == null)
            {
                return null;
            }
            try
            {
                using (var lDocument = JsonDocument.Parse(pJson))
                {
                    return Read(lDocument.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object pObject)
        {
            // Other objects are written by their public properties here, while MiniJSON writes
            // them as the string from ToString.
            return JsonSerializer.Serialize(pObject, mOptions);
        }

        private static object Read(JsonElement pElement)
        {
            switch (pElement.ValueKind)
            {
                case JsonValueKind.Object:
                    return pElement.EnumerateObject().ToDictionary(i => i.Name, i => Read(i.Value));
                case JsonValueKind.Array:
                    return pElement.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.String:
                    return pElement.GetString();
                case JsonValueKind.Number:
                    long lLong;
                    return pElement.TryGetInt64(out lLong) ? lLong : (object)pElement.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
