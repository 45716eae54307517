// Stand-in for SimpleJson (the JSON library of the Pomelo .NET client): JsonObject, a string-keyed
// dictionary, and SimpleJson.SerializeObject / DeserializeObject for real JSON text, written and
// parsed with System.Text.Json. Read back, objects are JsonObject, arrays List<object>, whole
// numbers long and other numbers double, so Convert.ToInt32 and ToString() work on the values.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
	public class JsonObject : Dictionary<string, object>
	{
	}

	public static class SimpleJson
	{
		public static string SerializeObject(object json)
		{
			return JsonSerializer.Serialize(json);
		}

		public static object DeserializeObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return Read(document.RootElement);
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObject obj = new JsonObject();
					foreach (JsonProperty member in element.EnumerateObject())
						obj[member.Name] = Read(member.Value);
					return obj;
				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(Read(item));
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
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
