/*
 * Indexes cached resource objects three ways: by resource key, by the instance ID of their loaded
 * Unity object, and by the request IDs of pending callbacks. UFResource fills the maps as loads
 * start and finish. It looks objects up by key to reuse them and by instance ID to count
 * references, and calls the clear methods to destroy objects no longer referenced.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Update.Resource
{
    internal class UFResObjPool
    {
        private Dictionary<string, UFResourceObject> m_callbackDic = new Dictionary<string, UFResourceObject>();
        private Dictionary<string, UFResourceObject> m_resObjDic = new Dictionary<string, UFResourceObject>();
        private Dictionary<int, UFResourceObject> m_resObjectInstanceMap = new Dictionary<int, UFResourceObject>();
        /// <summary>
        /// Scratch list of keys to clear. It is filled while enumerating m_resObjDic and applied
        /// afterwards, since removing from a dictionary during foreach throws.
        /// </summary>
        private List<string> m_helpClearResObjList = new List<string>();

        internal string AddCallbackToResourceObject(UFResourceObject resObj, System.Delegate callback)
        {
            // A null callback registers nothing and returns "-1". A request ID already in the map
            // makes Add throw.
            if (callback == null) return "-1";
            string requestID = resObj.AddCallback(callback);
            m_callbackDic.Add(requestID, resObj);
            return requestID;
        }

        internal void AddResourceObject(UFResourceObject resObj)
        {
            // The first object stored under a key wins, and later ones with the same key are
            // ignored.
            if (!m_resObjDic.ContainsKey(resObj.Key))
            {
                m_resObjDic.Add(resObj.Key, resObj);
            }
        }

        /// <summary>
        /// 清理无用资源对象
        /// </summary>
        internal void ClearUnUsedResObj(bool atOnce)
        {
            m_helpClearResObjList.Clear();
            foreach (string key in m_resObjDic.Keys)
            {
                UFResourceObject resObj = m_resObjDic[key];
                // Only objects that are IsValid and have no references are candidates.
                if (resObj.IsValid && resObj.RefCount == 0)
                {
                    // With atOnce every candidate goes. Otherwise it must have been unused longer
                    // than the threshold: with LastUseTime 10 and a threshold of 30, it clears at
                    // Time.time 41 but not at 40.
                    if (atOnce)
                    {
                        Debug.Log("ClearUnUsedResObj " + resObj.Key);
                        m_helpClearResObjList.Add(resObj.Key);
                    }
                    else if (Time.time - resObj.LastUseTime > UFResource.UFResourceConfig.ResourceObjectToBeClearedThreshholdTime)
                    {
                        m_helpClearResObjList.Add(resObj.Key);
                    }
                }
            }

            for (int i = 0; i < m_helpClearResObjList.Count; i++)
            {
                string key = m_helpClearResObjList[i];
                if (m_resObjDic.ContainsKey(key))
                {
                    UFResourceObject resObj = m_resObjDic[key];
                    // The instance ID entry goes too, so lookups by the Unity object stop finding
                    // the destroyed resource object.
                    if (resObj.UnityObject != null)
                    {
                        m_resObjectInstanceMap.Remove(resObj.UnityObject.GetInstanceID());
                    }
                    resObj.Destroy();
                    m_resObjDic.Remove(key);
                }
            }
        }

        internal void RemoveUnUsedResObj(string key)
        {
            if (m_resObjDic.ContainsKey(key))
            {
                UFResourceObject resObj = m_resObjDic[key];
                if (resObj.UnityObject != null)
                {
                    m_resObjectInstanceMap.Remove(resObj.UnityObject.GetInstanceID());
                }
                resObj.Destroy();
                m_resObjDic.Remove(key);
            }
        }

        /// <summary>
        /// 获得资源对象
        /// </summary>
        internal UFResourceObject GetResourceObject(int instanceID)
        {
            if (m_resObjectInstanceMap.ContainsKey(instanceID))
            {
                return m_resObjectInstanceMap[instanceID];
            }
            return null;
        }

        internal UFResourceObject GetResourceObject(string key)
        {
            if (m_resObjDic.ContainsKey(key))
            {
                return m_resObjDic[key];
            }
            return null;
        }

        /// <summary>
        /// 获得有效的资源对象
        /// </summary>
        internal UFResourceObject GetValidResourceObject(int instanceID)
        {
            if (m_resObjectInstanceMap.ContainsKey(instanceID))
            {
                UFResourceObject resObj = m_resObjectInstanceMap[instanceID];
                // Returns the object only when it is IsValid, so the reference-count methods skip
                // the others.
                if (resObj.IsValid)
                {
                    return resObj;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过请求ID拿到资源对象
        /// </summary>
        public UFResourceObject GetResourceObjectFromRequestID(string requestID)
        {
            if (m_callbackDic.ContainsKey(requestID))
            {
                return m_callbackDic[requestID];
            }
            return null;
        }


        public void AddResourceObjectToInstanceMap(UFResourceObject resObj, Object obj)
        {
            // Add throws ArgumentException if this Unity object is already mapped. Mapping also
            // marks the resource object Valid.
            m_resObjectInstanceMap.Add(obj.GetInstanceID(), resObj);
            resObj.UnityObject = obj;
            resObj.Status = Status.Valid;
        }

        internal void RemoveCallbackFromResourceObject(string requestID)
        {
            // Only the ID mapping is dropped, and nothing is called on the resource object.
            if (m_callbackDic.ContainsKey(requestID))
            {
                m_callbackDic.Remove(requestID);
            }
        }
    }
}
