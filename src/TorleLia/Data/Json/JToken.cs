/*
 * Holds one parsed scalar as an object and converts it on demand with invariant-culture Convert
 * calls.
 */
using System;
using System.Globalization;

namespace TorleLia.Data.Json
{
    /// <summary>
    /// JSON值；JObject/JArray之外的值（字符串、数字、布尔、null）都是JToken。
    /// JObject取不存在的键时返回没有值的JToken，而不是null，Opt*对它返回默认值。
    /// </summary>
    public class JToken
    {
        private readonly object value;

        internal JToken(object value = null)
        {
            this.value = value;
        }

        public string AsString()
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public int AsInt()
        {
            // Numbers are stored as double, so they round to the nearest even integer: 2.5 gives
            // 2, 3.5 gives 4; a null value gives 0.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public float AsFloat()
        {
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public bool AsBool()
        {
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public int OptInt(int def)
        {
            // A present value that is a non-numeric string still throws FormatException.
            return value == null ? def : AsInt();
        }

        public string OptString()
        {
            return value == null ? null : AsString();
        }
    }
}
