/*
 * Maps property names to tokens, filled by JsonReader; the indexer never gives null, and Parse
 * throws InvalidCastException when the root is not an object.
 */
using System.Collections.Generic;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// JSON对象
    /// </summary>
    public class JObject : JToken
    {
        internal readonly Dictionary<string, JToken> items = new Dictionary<string, JToken>();

        internal JObject()
        {
        }

        public JToken this[string key]
        {
            get
            {
                JToken token;
                return items.TryGetValue(key, out token) ? token : new JToken();
            }
        }

        public static JObject Parse(string text)
        {
            return (JObject)JsonReader.Parse(text);
        }
    }
}
