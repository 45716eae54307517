/*
 * Holds the full-package update record, a version number, a download URL and a notice text, either
 * kept at the field defaults or filled from a JSON object.
 */
using TorleLia.Data.Json;

namespace TorleLia.Update
{
    /// <summary>
    /// 整包主地址数据
    /// </summary>
    [System.Serializable]
    class MainPakIndex
    {
        public int Version = 10000;
        public string URL = "http://192.168.0.1/MainDownload/110.apk";
        public string Info = "默认整包更新公告";

        public MainPakIndex()
        {
        }

        public MainPakIndex(int versionCode, JObject jobj)
        {
            // Version falls back to the passed versionCode, while Info and URL always replace
            // their defaults with whatever OptString returns.
            this.Version = jobj["Version"].OptInt(versionCode);
            this.Info = jobj["Info"].OptString();
            this.URL = jobj["URL"].OptString();
        }
    }
}
