/*
 * Runs WWW downloads as coroutines on the resource root object and tracks them until they end.
 * LoadResource builds a UFLoaderTask, starts it and lists it. UFResource.Update calls Update each
 * frame, which passes each live task's progress to its downloading callback. A failed request is
 * retried before the task gives up. A finished task reports to OnLoaded or OnLoadFailed, which
 * hand the result to UFResource and drop the task from the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Update.Resource
{
    internal class UFLoadMgr
    {
        private List<UFLoaderTask> loadTaskList = new List<UFLoaderTask>();

        /// <summary>
        /// 加载资源
        /// </summary>
        internal void LoadResource(UFResourceObject resObj, string url, string resName, Delegate onDownloading, Delegate onFailed)
        {
            UFLoaderTask task = new UFLoaderTask(resObj, UFResource.UFResRootScript, url, resName, this, onDownloading, onFailed);
            // StartCoroutine runs only until the coroutine's first yield on the WWW, so the task
            // is listed before it can finish.
            task.StartLoad();
            loadTaskList.Add(task);
        }

        /// <summary>
        /// 加载成功
        /// </summary>
        internal void OnLoaded(UFLoaderTask task)
        {
            UFResource.OnLoadedResource(task);
            if (task.ResObj.UFLoaderObjectType != TJResObjectType.Scene)
            {
                task.DeInit();
            }
            loadTaskList.Remove(task);
        }
        /// <summary>
        /// 加载失败
        /// </summary>
        internal void OnLoadFailed(UFLoaderTask task)
        {
            task.DeInit();
            UFResource.OnFailedLoadedResource(task);
            loadTaskList.Remove(task);
        }

        internal void Update()
        {
            for (int i = 0; i < loadTaskList.Count; ++i)
            {
                loadTaskList[i].Update();
            }
        }
    }

    internal class UFLoaderTask : UFResourceTask
    {
        private bool m_loaded;
        private UFLoadMgr m_loadMgr;
        private Delegate m_onDownloading;
        private Delegate m_onFailed;
        private int m_retryCount;
        private string m_url;
        private string m_objName;
        private WWW m_www;

        internal UFLoaderTask(UFResourceObject resObj, UFResRootScript script, string url, string resName, UFLoadMgr loadMgr, Delegate onDownloading, Delegate onFailed)
            : base(resObj, script)
        {
            // Five retries after the first attempt give up to six requests before the task fails.
            m_retryCount = 5;
            m_url = url;
            m_objName = resName;
            m_loadMgr = loadMgr;
            m_onDownloading = onDownloading;
            m_onFailed = onFailed;
        }

        private IEnumerator CoroutineWWW(string path)
        {
            m_www = new WWW(path);
            yield return m_www;
            if (!string.IsNullOrEmpty(m_www.error))
            {
                if (m_retryCount > 0)
                {
                    m_retryCount--;
                    SafeReleaseWWW();
                    // The retry starts a fresh coroutine and sets the status back to Loading, and
                    // this coroutine ends here.
                    StartLoad();
                }
                else
                {
                    m_resObj.Status = Status.Invalid;
                    m_loadMgr.OnLoadFailed(this);
                    if (m_onFailed != null)
                    {
                        // Called by reflection after the task has been released and the object
                        // dropped from the pool, so the delegate must take no parameters.
                        m_onFailed.Method.Invoke(m_onFailed.Target, new object[0]);
                    }
                }
            }
            else
            {
                m_loaded = true;
                m_loadMgr.OnLoaded(this);
            }
        }

        internal void DeInit()
        {
            SafeReleaseWWW();
            m_url = null;
            m_objName = null;
            m_loadMgr = null;
        }

        private void SafeReleaseWWW()
        {
            if (m_www != null)
            {
                m_www.Dispose();
            }
            m_www = null;
        }

        internal void StartLoad()
        {
            m_resObj.Status = Status.Loading;
            m_script.StartCoroutine(CoroutineWWW(m_url));
        }
        internal void Update()
        {
            if (!m_loaded && (m_onDownloading != null) && (m_www != null))
            {
                // m_loaded stops progress reports once the download succeeds. The delegate gets
                // the WWW progress as its single float argument.
                m_onDownloading.Method.Invoke(m_onDownloading.Target, new object[] { m_www.progress });
            }
        }

        #region 属性
        internal WWW LoadedWWW
        {
            get
            {
                return m_www;
            }
        }
        #endregion
    }
}
