/*
 * Parses the whole text into a JsonDocument, then Read walks its root recursively and copies each
 * value into a JToken, JObject or JArray, so the result outlives the disposed document.
 */
using System.Text.Json;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// 把JSON文本解析为JToken/JObject/JArray（文本由System.Text.Json读取）
    /// </summary>
    internal static class JsonReader
    {
        public static JToken Parse(string text)
        {
            // 文件开头可能带BOM
            using (var doc = JsonDocument.Parse(text.TrimStart('\uFEFF')))
            {
                return Read(doc.RootElement);
            }
        }

        private static JToken Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JObject();
                    foreach (var property in element.EnumerateObject())
                    {
                        // A repeated key keeps its last value.
                        obj.items[property.Name] = Read(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var array = new JArray();
                    foreach (var item in element.EnumerateArray())
                    {
                        array.items.Add(Read(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JToken(element.GetString());
                case JsonValueKind.Number:
                    // Every number becomes a double, so integers beyond 2^53 lose precision.
                    return new JToken(element.GetDouble());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new JToken(element.GetBoolean());
                default:
                    // JSON null lands here and gives a token with no value, which the Opt methods
                    // treat as missing.
                    return new JToken();
            }
        }
    }
}
