/*
 * Static entry point that caches loaded resources and hands them to callers. The first request or
 * SetDebug creates the load manager, config, pool and web requester, plus a persistent root
 * GameObject whose component calls Update every frame. ReqResource sends URLs naming a .zip, .txt,
 * .xml or .json file through WWW downloads in UFLoadMgr, whose results arrive only through
 * callbacks. Every other URL goes to a synchronous Resources.Load, whose object is also returned.
 * Each result is cached in the pool under a key built from type and name, and references counted
 * through AddResourceObjRef and ReleaseResourceObjRef decide what the pool may clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;
namespace Update.Resource
{
    /**************************
     * 
     * 适用于AB资源加载方式的一套资源同步与异步加载器
     * 
     *************************/
    public class UFResource
    {

        private static UFResRootScript m_resRootScript;
        private static UFLoadMgr m_ufLoadMgr;
        private static UFResourceConfig m_ufResourceConf;
        private static UFResObjPool m_ufResourcePool;
        private static UFRequestUrl m_ufRequestUrl;
        static private GameObject m_resRoot = null;

        /// <summary>
        /// s_bInit keeps Init from building a second set of helpers, and s_clearResObjTick is the
        /// Time.time of the last pool clear.
        /// </summary>
        private static bool s_bInit;
        private static float s_clearResObjTick;

        #region static funtion

        /// <summary>
        /// 增加资源引用
        /// </summary>
        public static void AddResourceObjRef(Object obj)
        {
            // Objects not loaded through this system, or whose resource object is not valid, are
            // ignored.
            if (obj != null)
            {
                UFResourceObject resObj = UFResObjPool.GetValidResourceObject(obj.GetInstanceID());
                if (resObj != null)
                {
                    resObj.AddRef();
                }
            }
        }

        /// <summary>
        /// 取消加载资源
        /// </summary>
        public static void CancelReqResource(string requestID)
        {
            // Unknown request IDs are ignored, and otherwise only the pool's ID mapping is
            // removed.
            UFResourceObject resObj = UFResObjPool.GetResourceObjectFromRequestID(requestID);
            if (resObj == null)
            {
                return;
            }
            UFResObjPool.RemoveCallbackFromResourceObject(requestID);
        }

        /// <summary>
        /// 清理未使用资源对象
        /// </summary>
        public static void ClearUnusedResourceObject()
        {
            // Resetting the tick restarts the automatic clearing period from now.
            s_clearResObjTick = Time.time;
            UFResObjPool.ClearUnUsedResObj(true);
        }

        public static void DeInit()
        {
            m_ufLoadMgr = null;
            m_ufResourceConf = null;
            m_ufResourcePool = null;
            m_ufRequestUrl = null;
            // Destroying the root also stops its Update ticks and every coroutine started on it.
            // s_bInit is cleared so the next request builds everything again.
            if (m_resRoot != null)
            {
                Object.Destroy(m_resRoot);
            }
            m_resRoot = null;
            s_bInit = false;
        }

        /// <summary>
        /// 获得资源对象引用数量
        /// </summary>
        public static int GetResourceRefCount(Object obj)
        {
            // Returns -1 for an object with no resource object. Unlike the ref methods, this also
            // counts objects that are not valid.
            UFResourceObject resObj = UFResObjPool.GetResourceObject(obj.GetInstanceID());
            if (resObj != null) return (int)resObj.RefCount;
            return -1;
        }

        /// <summary>
        /// 初始化资源管理器
        /// </summary>
        public static void Init(string configName)
        {
            // Later calls do nothing until DeInit resets the flag.
            if (!s_bInit)
            {
                s_bInit = true;
                m_ufLoadMgr = new UFLoadMgr();
                m_ufResourceConf = new UFResourceConfig();
                m_ufResourcePool = new UFResObjPool();
                m_ufRequestUrl = new UFRequestUrl();

                // DontDestroyOnLoad keeps the root, its Update ticks and its coroutines alive
                // across scene loads.
                m_resRoot = new GameObject("UFResource");
                m_resRootScript = m_resRoot.AddComponent<UFResRootScript>();
                Object.DontDestroyOnLoad(m_resRoot);

            }
        }

        /// <summary>
        /// 释放资源对象引用
        /// </summary>
        public static void ReleaseResourceObjRef(Object obj)
        {
            if (obj != null)
            {
                UFResourceObject resObj = UFResObjPool.GetValidResourceObject(obj.GetInstanceID());
                if (resObj != null)
                {
                    resObj.ReleaseRef();
                }
            }
        }

        /// <summary>
        /// 下载数据 主要用于不需要解压的AB包
        /// </summary>
        /// <param name="url">资源路径,包括文件名</param>
        /// <param name="objName">Bundle包名称</param>
        /// <param name="callback">下载后回调</param>
        /// <param name="onDownloading">下载中回调</param>
        public static Object DownloadResource(string url, string objName, OnDownloadResCallback callback, OnDownloadingResCallback onDownloading)
        {
            // Only URLs that pass ReqResource's extension check are downloaded. A Download result
            // keeps raw bytes rather than text.
            return ReqResource(TJResObjectType.Download, url, objName, callback, onDownloading, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqData(string url, string objName, OnReqDataCallback callback)
        {
            return ReqResource(TJResObjectType.Data, url, objName, callback, null, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqObject(string url, string objName, OnReqObjectCallback callback)
        {
            return ReqResource(TJResObjectType.Object, url, objName, callback, null, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqText(string url, string objName, OnReqTextCallback callback, OnFailedCallback onFailed)
        {
            // Among the Req methods, only this one passes an onFailed callback.
            return ReqResource(TJResObjectType.Text, url, objName, callback, null, onFailed);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqScript(string url, string objName, OnReqTextCallback callback)
        {
            return ReqResource(TJResObjectType.Script, url, objName, callback, null, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqFont(string url, string objName, OnReqObjectCallback callback)
        {
            return ReqResource(TJResObjectType.Font, url, objName, callback, null, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqUIAtlas(string url, string objName, OnReqObjectCallback callback)
        {
            return ReqResource(TJResObjectType.Atlas, url, objName, callback, null, null);
        }

        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqScene(string url, string objName, OnReqTextCallback callback)
        {
            return ReqResource(TJResObjectType.Scene, url, objName, callback, null, null);
        }
        /// <summary>
        /// 资源请求入口
        /// </summary>
        public static Object ReqScenePackage(string url, string objName, OnReqTextCallback callback)
        {
            return ReqResource(TJResObjectType.ScenePackage, url, objName, callback, null, null);
        }

        /// <summary>
        /// 网络文本请求
        /// </summary>
        public static Object ReqUrl(string url, WWWForm form, Action<string> callBack, Action onfailCB)
        {
            // Always returns null, and the response arrives through callBack or onfailCB.
            UFResource.UFRequestUrl.RequestWebData(url, form, callBack, onfailCB);
            return null;
        }

		private static Object ReqResource(TJResObjectType type, string url, string objName, Delegate callback, Delegate onDownloading, Delegate onFailed)
        {
            // Requests initialize lazily, so calling Init first is optional.
            if (!s_bInit)
            {
                Init(string.Empty);
            }

            // IndexOf > 0 matches the extension anywhere after the first character, not only at
            // the end. "ui/list.txt" and "ui/list.txt.bak" both take the WWW route, while a URL
            // with none of these goes to Resources.Load.
            if (url.IndexOf(".zip") > 0 || url.IndexOf(".txt")  > 0 || url.IndexOf(".xml") > 0 || url.IndexOf(".json") > 0)
            {
                return OnResWWWResources(type, url, objName, callback, onDownloading, onFailed);
            }
            else
            {
                return OnResResources(type, url, objName, callback, onDownloading, onFailed);
            }
        }

        /// <summary>
        /// 异步加载AB资源
        /// </summary>
        internal static IEnumerator OnReqABResourcesAsync(TJResObjectType type, string url, string objName, Action<Object> onDone, Delegate onDownloading, Delegate onFailed)
        {
            // A cached object is returned without loading again, once its first load has ended.
            string key = UFResourceObject.GenerateKey(type, objName);
            UFResourceObject resourceObject = UFResObjPool.GetResourceObject(key);
            if (resourceObject != null)
            {
                // A caller arriving during another load waits here frame by frame, then receives
                // UnityObject as it stands once the status is no longer Loading.
                while (resourceObject.Status == Status.Loading)
                {
                    yield return null;
                }
                onDone(resourceObject.UnityObject);
                yield break;
            }
            // The pool entry is created in Loading state before any yield, so concurrent requests
            // for the same key wait instead of loading twice.
            resourceObject = new UFResourceObject(type, objName, true);
            resourceObject.Status = Status.Loading;
            UFResObjPool.AddResourceObject(resourceObject);
            // url is read as a local file path.
            WWW www = new WWW("file:///" + url);
            yield return www;
            // The bundle is built from the bytes before the error is checked, and the check below
            // covers both steps.
            AssetBundleCreateRequest abReq = AssetBundle.LoadFromMemoryAsync(www.bytes);
            yield return abReq;
            // A missing file or an unreadable bundle fails the load and frees the key for a new one.
            if (!string.IsNullOrEmpty(www.error) || abReq.assetBundle == null)
            {
                resourceObject.Status = Status.Invalid;
                UFResObjPool.RemoveUnUsedResObj(key);
                // onDone is not called on this path; only onFailed is, through reflection with no
                // arguments.
                if (onFailed != null)
                {
                    onFailed.Method.Invoke(onFailed.Target, new object[0]);
                }
                yield break;
            }
            Object loadObj = null;
            // A GameObject of that name is preferred, and any asset type is tried next.
            loadObj = abReq.assetBundle.LoadAsset(objName, typeof(GameObject));
            if (loadObj == null)
            {
                loadObj = abReq.assetBundle.LoadAsset(objName);
            }
            // The loaded asset stays; the bundle is unloaded so its file can be loaded again.
            abReq.assetBundle.Unload(false);
            resourceObject.UnityObject = loadObj;
            if (loadObj != null)
            {
                UFResObjPool.AddResourceObjectToInstanceMap(resourceObject, loadObj);
            }
            else
            {
                // A bundle without the named asset leaves the object Invalid in the pool, and
                // onDone receives null.
                resourceObject.Status = Status.Invalid;
            }
            onDone(loadObj);
        }

        private static IEnumerator LoadAsync(string path, Action<Object> onDone)
        {
            ResourceRequest req = Resources.LoadAsync(path);
            yield return req;

            // onDone gets null when nothing exists at path.
            onDone(req.asset);
        }

        #endregion

        /// <summary>
        /// 处理资源请求
        /// </summary>
        internal static Object OnResResources(TJResObjectType type, string url, string objName, Delegate callback, Delegate onDownloading, Delegate onFailed)
        {
            // The key is built from type and object name, not from the url, so two urls naming the
            // same object share one cache entry.
            string key = UFResourceObject.GenerateKey(type, objName);
            UFResourceObject resObj = UFResObjPool.GetResourceObject(key);
            if (resObj != null)
            {
                // A cached object answers at once and is not loaded again, even one left Invalid
                // by a failed load.
                resObj.InvokeCallback(callback);
                return resObj.UnityObject;
            }
            resObj = new UFResourceObject(type, objName, false);
            UFResObjPool.AddResourceObject(resObj);

            Object obj = LoadResFromResource(resObj, url, objName, onFailed);
            // The callback runs on success and failure alike, after any onFailed call.
            resObj.InvokeCallback(callback);
            return obj;
        }

		internal static Object OnResWWWResources(TJResObjectType type, string url, string objName,Delegate callback,Delegate onDownloading,Delegate onFailed)
        {
            string key = UFResourceObject.GenerateKey(type, objName);
            UFResourceObject resObj = UFResObjPool.GetResourceObject(key);
            if (resObj != null)
            {
                Debug.Log(" 2222   OnResWWWResources url = "+url);
                if (resObj.Status == Status.Loading || resObj.Status == Status.Decompressing)
                {
					// Callbacks queue while the download is in flight. In any status other than
					// these and Valid, the callback is dropped.
					UFResObjPool.AddCallbackToResourceObject(resObj, callback);
                }
                else if (resObj.Status == Status.Valid)
                {
					resObj.InvokeCallback(callback);
				}
                return null;
            }

            resObj = new UFResourceObject(type, objName, true);
            UFResObjPool.AddResourceObject(resObj);
			// The callback is queued before the load starts, so the completion in OnLoadedResource
			// finds it.
			UFResObjPool.AddCallbackToResourceObject(resObj, callback);
            m_ufLoadMgr.LoadResource(resObj, url, objName, onDownloading, onFailed);
            return null;
        }

		internal static void OnLoadedResource(UFLoaderTask task)
        {
            // Runs from UFLoadMgr.OnLoaded while the task's WWW is still alive.
            UFResourceObject resObj = task.ResObj;
            // Download results keep the bytes; every other type keeps the text.
            if (resObj.UFLoaderObjectType != TJResObjectType.Download)
            {
                resObj.ResText = task.LoadedWWW.text;
                // Status becomes Valid before callbacks run, so a request made inside a callback
                // is answered at once.
                resObj.Status = Status.Valid;
                resObj.InvokeCallback();
            }
            else if (resObj.UFLoaderObjectType == TJResObjectType.Download)
            {
                resObj.DownloadBytes = task.LoadedWWW.bytes;
                resObj.Status = Status.Valid;
                resObj.InvokeCallback();
            }
        }

        internal static void OnFailedLoadedResource(UFLoaderTask task)
        {
            UFResourceObject resObj = task.ResObj;
            // Removing the object from the pool lets the next request for the same key start a new
            // download. Queued callbacks are cleared without being called.
            resObj.ReleaseRef();
            resObj.ClearCallBack();
            UFResObjPool.RemoveUnUsedResObj(resObj.Key);
        }

        internal static void Update(float tick)
        {
            // Clearing runs only when AutoClearResourcePool is set. With a 30 s period and a last
            // clear at 100, the first frame after 130 clears valid unreferenced objects idle
            // longer than the threshold.
            if (UFResourceConfig.AutoClearResourcePool &&
                 (Time.time - s_clearResObjTick > UFResourceConfig.ClearResourcePoolTimePeriod)
                 )
            {
                s_clearResObjTick = Time.time;
                //清除预置，图片等未使用对象
                UFResObjPool.ClearUnUsedResObj(false);
            }

            // The load manager is null before Init and after DeInit.
            if (UFLoadMgr != null)
            {
                UFLoadMgr.Update();
            }
        }

        private static Object LoadResFromResource(UFResourceObject resourceObject, string url, string objName, Delegate onFailed)
        {
            // Scene types are not loaded here: the object gets a reference, stays without a Unity
            // object and is marked Valid, so callers get null.
            if (resourceObject.UFLoaderObjectType == TJResObjectType.Scene ||
                resourceObject.UFLoaderObjectType == TJResObjectType.ScenePackage)
            {
                resourceObject.AddRef();
                resourceObject.UnityObject = null;
                resourceObject.Status = Status.Valid;
                return resourceObject.UnityObject;
            }
            // The last path segment is replaced by objName: url "ui/panels/main.prefab" with
            // objName "Main" gives "ui/panels/Main", and a url without '/' gives objName alone.
            string[] urlStrArray = url.Split('/');
            urlStrArray[urlStrArray.Length - 1] = objName;
            string tmpUrl = string.Empty;
            for (int i = 0; i < urlStrArray.Length; i++)
            {
                tmpUrl += urlStrArray[i];
                if (i != urlStrArray.Length - 1)
                {
                    tmpUrl += "/";
                }
            }
            // Resources.Load looks the path up among assets in Resources folders.
            Object obj = UnityEngine.Resources.Load(tmpUrl);
            if (obj != null)
            {
                // This also sets UnityObject and marks the object Valid. Text assets keep their
                // text in ResText.
                UFResObjPool.AddResourceObjectToInstanceMap(resourceObject, obj);
                resourceObject.ResText = obj is TextAsset ? ((TextAsset)obj).text : null;
            }
            else
            {
                resourceObject.Status = Status.Invalid;
                resourceObject.UnityObject = obj;
                if (onFailed != null)
                {
                    onFailed.Method.Invoke(onFailed.Target, new object[0]);
                }
            }

            return resourceObject.UnityObject;
        }

        public static void SetDebug(bool value)
        {
            // The config only exists after Init, so setting the flag initializes first.
            if (!s_bInit)
            {
                Init(string.Empty);
            }
            UFResourceConfig.IsDebugLog = value;
        }

        #region 属性
        internal static UFLoadMgr UFLoadMgr
        {
            get
            {
                return m_ufLoadMgr;
            }
        }

        /// <summary>
        /// The pool accessor returns null before Init and after DeInit.
        /// </summary>
        internal static UFResObjPool UFResObjPool
        {
            get
            {
                return m_ufResourcePool;
            }
        }

        internal static UFResourceConfig UFResourceConfig
        {
            get
            {
                return m_ufResourceConf;
            }
        }

        internal static UFResRootScript UFResRootScript
        {
            get
            {
                return m_resRootScript;
            }
        }

        internal static UFRequestUrl UFRequestUrl
        {
            get
            {
                return m_ufRequestUrl;
            }
        }
        #endregion
    }
}
