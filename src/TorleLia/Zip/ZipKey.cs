/*
 * Keeps a zip password string in a ScriptableObject asset, which is loaded by asset name from a
 * Resources folder at runtime.
 */
using UnityEngine;

namespace TorleLia.Zip
{
    [CreateAssetMenu]
    public class ZipKey : ScriptableObject
    {
        public const string DEFAULT_NAME = "ZipKey";
        public string key;

        public static string DefaultKey
        {
            // Reads the asset named ZipKey.
            get { return Key(DEFAULT_NAME); }
        }

        public static string Key(string keyName)
        {
            ZipKey zipKey = Resources.Load<ZipKey>(keyName);
            return zipKey.key;
        }
    }
}
