/*
 * Downloads the online game config over HTTP from the client host plus a fixed path and passes the
 * text to the ads config, or logs a failure. CheckAds installs the two callbacks, then starts
 * CoroutineWWW. The coroutine picks a callback by the WWW error field. Each callback then disposes
 * the shared m_www through ReleaseWWW.
 */
using UnityEngine;

namespace Update
{
    public class CheckAdsController : MonoBehaviour
    {
        private System.Action<string> successLoad;

        private System.Action failedLoad;

        void Start()
        {
            
        }
        
        

        public void CheckAds()
        {
            // The callbacks are built on the first call only and reused by later calls.
            if (failedLoad == null)
                failedLoad = () =>
                {
                    Debug.Log("获取配置文件失败");
                    ReleaseWWW();
                };

            if (successLoad == null)
                successLoad = str =>
                {
                    GameClient.Client.ModAds.ConfigAds.UpdateOnlineConfig(str);
                    ReleaseWWW();
                };
            

            StartCoroutine(CoroutineWWW("http://" + GameClient.Client.Instance.Host + MGUpdate.Instance.GameConfigUrl));
        }

        System.Collections.IEnumerator UpdateConfig(string str)
        {
            yield return new WaitForSeconds(2.0f);
            GameClient.Client.ModAds.ConfigAds.UpdateOnlineConfig(str);
        }


        /// <summary>  
        /// WWW协同程序  
        /// </summary>  
        /// <param name="path">下载文件的路径</param>  
        System.Collections.IEnumerator CoroutineWWW(string path)
        {

            Debug.Log("path = " + path);
            m_www = new WWW(path);
            yield return m_www;
            // A non-empty error string marks a failed request; otherwise the whole response text
            // goes to the success callback.
            if (!string.IsNullOrEmpty(m_www.error))
            {
                if (failedLoad != null)
                    failedLoad();
            }
            else
            {
                if (successLoad != null)
                    successLoad(m_www.text);
            }
        }

        WWW m_www;

        /// <summary>
        /// Disposes the finished request and clears the field so the next download starts from
        /// null.
        /// </summary>
        void ReleaseWWW()
        {
            if (m_www != null)
                m_www.Dispose();
            m_www = null;
        }
    }
}
