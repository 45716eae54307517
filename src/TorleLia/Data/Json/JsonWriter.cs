using System.Globalization;
using System.Text;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// 把JToken写成JSON文本
    /// </summary>
    public class JsonWriter
    {
        private readonly StringBuilder sb = new StringBuilder();

        public void Write(JToken token)
        {
            switch (token.Type)
            {
                case JType.Object:
                    sb.Append('{');
                    bool first = true;
                    foreach (var pair in ((JObject)token).items)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }
                        first = false;
                        WriteString(pair.Key);
                        sb.Append(':');
                        Write(pair.Value);
                    }
                    sb.Append('}');
                    break;
                case JType.Array:
                    sb.Append('[');
                    var array = (JArray)token;
                    for (int i = 0; i < array.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(',');
                        }
                        Write(array[i]);
                    }
                    sb.Append(']');
                    break;
                case JType.String:
                    WriteString((string)token.Value);
                    break;
                case JType.Number:
                    sb.Append(((double)token.Value).ToString("R", CultureInfo.InvariantCulture));
                    break;
                case JType.Bool:
                    sb.Append((bool)token.Value ? "true" : "false");
                    break;
                default:
                    sb.Append("null");
                    break;
            }
        }

        private void WriteString(string s)
        {
            sb.Append(System.Text.Json.JsonSerializer.Serialize(s));
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }
}
