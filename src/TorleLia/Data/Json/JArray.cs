/*
 * Wraps the list JsonReader fills through the internal items field, exposing only a count, an
 * indexer and enumeration; Parse casts the parsed root, so text whose root is not an array throws
 * InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// JSON数组
    /// </summary>
    public class JArray : JToken, IEnumerable<JToken>
    {
        internal readonly List<JToken> items = new List<JToken>();

        internal JArray()
        {
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// An index outside 0..Count-1 throws.
        /// </summary>
        public JToken this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator<JToken> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public static JArray Parse(string text)
        {
            return (JArray)JsonReader.Parse(text);
        }
    }
}
