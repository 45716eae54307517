using System;
using System.Globalization;
using System.Text;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// 把JSON文本解析为JToken/JObject/JArray
    /// </summary>
    internal class JsonReader
    {
        private readonly string text;
        private int pos;

        private JsonReader(string text)
        {
            this.text = text;
        }

        public static JToken Parse(string text)
        {
            var reader = new JsonReader(text);
            JToken token = reader.ReadValue();
            reader.SkipSpace();
            if (reader.pos < text.Length)
            {
                throw reader.Error("多余的字符");
            }
            return token;
        }

        private JToken ReadValue()
        {
            SkipSpace();
            if (pos >= text.Length)
            {
                throw Error("文本意外结束");
            }
            char c = text[pos];
            switch (c)
            {
                case '{':
                    return ReadObject();
                case '[':
                    return ReadArray();
                case '"':
                    return new JToken(JType.String, ReadString());
                case 't':
                    ReadWord("true");
                    return new JToken(JType.Bool, true);
                case 'f':
                    ReadWord("false");
                    return new JToken(JType.Bool, false);
                case 'n':
                    ReadWord("null");
                    return new JToken(JType.Null);
            }
            if (c == '-' || char.IsDigit(c))
            {
                return ReadNumber();
            }
            throw Error("无法识别的字符 '" + c + "'");
        }

        private JObject ReadObject()
        {
            var obj = new JObject();
            pos++;
            SkipSpace();
            if (Peek() == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipSpace();
                if (Peek() != '"')
                {
                    throw Error("需要键名");
                }
                string key = ReadString();
                SkipSpace();
                Expect(':');
                obj.items[key] = ReadValue();
                SkipSpace();
                if (Peek() == ',')
                {
                    pos++;
                    continue;
                }
                Expect('}');
                return obj;
            }
        }

        private JArray ReadArray()
        {
            var array = new JArray();
            pos++;
            SkipSpace();
            if (Peek() == ']')
            {
                pos++;
                return array;
            }
            while (true)
            {
                array.items.Add(ReadValue());
                SkipSpace();
                if (Peek() == ',')
                {
                    pos++;
                    continue;
                }
                Expect(']');
                return array;
            }
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= text.Length)
                {
                    throw Error("字符串没有结束");
                }
                char c = text[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= text.Length)
                {
                    throw Error("字符串没有结束");
                }
                c = text[pos++];
                switch (c)
                {
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        if (pos + 4 > text.Length)
                        {
                            throw Error("\\u转义不完整");
                        }
                        sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                        break;
                    default: sb.Append(c); break;
                }
            }
        }

        private JToken ReadNumber()
        {
            int start = pos;
            while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
            {
                pos++;
            }
            double number;
            if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                pos = start;
                throw Error("数字格式错误");
            }
            return new JToken(JType.Number, number);
        }

        private void ReadWord(string word)
        {
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
            {
                throw Error("需要 " + word);
            }
            pos += word.Length;
        }

        private void Expect(char c)
        {
            if (Peek() != c)
            {
                throw Error("需要 '" + c + "'");
            }
            pos++;
        }

        private char Peek()
        {
            return pos < text.Length ? text[pos] : '\0';
        }

        private void SkipSpace()
        {
            // 文件开头可能带BOM
            while (pos < text.Length && (char.IsWhiteSpace(text[pos]) || text[pos] == '\uFEFF'))
            {
                pos++;
            }
        }

        private FormatException Error(string message)
        {
            return new FormatException("JSON解析错误(位置 " + pos + "): " + message);
        }
    }
}
