/*
 * Fetches the manual update config from the client host and passes its text to
 * UpdateManager.ParseUpdateInfo, which decides whether a newer package is downloaded. Check
 * installs its callbacks once and keeps the started Coroutine in checkIe. The coroutine routes to
 * the failure or success callback by the WWW error field, and both callbacks then dispose m_www.
 */
using UnityEngine;

namespace Update
{
    public class CheckUpdate : MonoBehaviour
    {
        private System.Action<string> successLoad;

        private System.Action failedLoad;

        void Start()
        {
            
        }

        public void Check()
        {
            if (failedLoad == null)
                failedLoad = () =>
                {
                    Debug.Log("获取配置文件失败");
                    ReleaseWWW();
                };

            if (successLoad == null)
                successLoad = str =>
                {
					MGUpdate.UpdateManager.ParseUpdateInfo(str);
                    ReleaseWWW();
                };

            checkIe = StartCoroutine(CoroutineWWW("http://" + GameClient.Client.Instance.Host + MGUpdate.Instance.MannalConfigUrl));
        }
        Coroutine checkIe;

        /// <summary>  
        /// WWW协同程序  
        /// </summary>  
        /// <param name="path">下载文件的路径</param>  
        System.Collections.IEnumerator CoroutineWWW(string path)
        {
            m_www = new WWW(path);
            yield return m_www;
            
            // Any non-empty error takes the failure path; only a clean response reaches the
            // parser.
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

        void ReleaseWWW()
        {
            if (m_www != null)
                m_www.Dispose();
            m_www = null;
        }
    }
}
