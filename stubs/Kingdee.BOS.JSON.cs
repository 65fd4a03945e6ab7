// Stand-in for the Kingdee BOS platform's JSON objects (Kingdee.BOS.JSON), handing the work on to
// System.Text.Json, with only the members that IBPM calls. Not Kingdee's code.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Kingdee.BOS.JSON
{
    /// <summary>
    /// JSON对象；嵌套的对象和数组解析为JSONObject和JSONArray
    /// </summary>
    public class JSONObject : Dictionary<string, object>
    {
        public void Put(string key, object value)
        {
            this[key] = value;
        }

        public static JSONObject Parse(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (JSONObject)ToValue(doc.RootElement);
            }
        }

        public string ToJSONString()
        {
            return JsonSerializer.Serialize<Dictionary<string, object>>(this);
        }

        public override string ToString()
        {
            return ToJSONString();
        }

        internal static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        obj[p.Name] = ToValue(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    array.AddRange(element.EnumerateArray().Select(ToValue));
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long l;
                    return element.TryGetInt64(out l) ? (object)l : element.GetDecimal();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// JSON数组
    /// </summary>
    public class JSONArray : List<object>
    {
        public static JSONArray Parse(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (JSONArray)JSONObject.ToValue(doc.RootElement);
            }
        }

        public override string ToString()
        {
            return JsonSerializer.Serialize<List<object>>(this);
        }
    }
}
