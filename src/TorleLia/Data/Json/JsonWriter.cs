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
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }
}
