/*
 * Tracks one loaded resource for a pool. Its type and name form a key such as "Text&&name". A
 * reference count decides when Destroy may free the Unity object, and pending callbacks wait in a
 * dictionary under string request IDs. Once Status is Valid, InvokeCallback calls each stored
 * delegate by reflection with the single argument that fits the resource type, then clears them.
 * UFResourceTask pairs such an object with a UFResRootScript.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Update.Resource
{
	internal class UFResourceObject
	{
		/// <summary>
		/// Shared by all instances; each AddCallback increments it, so request IDs run "1", "2",
		/// and so on.
		/// </summary>
		private static long GUID;

		private Dictionary<string, System.Delegate> m_callbackDic;

		private byte[] m_downloadBytes;

		protected string m_key;

		private uint m_refCount;

		private string m_resName;

		private string m_resTxt;

		private TJResObjectType m_resType;

		private Status m_status;

		private float m_timeStamp;

		private Object m_unityObj;

		private bool isAB;

		/// <summary>
		/// Status keeps its default value until the loader assigns it.
		/// </summary>
		internal UFResourceObject(TJResObjectType type, string name, bool isAB)
		{
			m_refCount = 0;
			m_resType = type;
			m_resName = name;
			this.isAB = isAB;
			m_key = GenerateKey(type, name);
			m_callbackDic = new Dictionary<string, System.Delegate>();
		}

		/// <summary>
		/// The returned ID is what the caller passes to RemoveCallback to cancel this callback.
		/// </summary>
		internal string AddCallback(System.Delegate callback)
		{
			GUID++;
			string requestID = GUID.ToString();
			m_callbackDic.Add(requestID, callback);
			return requestID;
		}

		/// <summary>
		/// The count stops at uint.MaxValue instead of wrapping, and each increment stamps
		/// LastUseTime with Time.time.
		/// </summary>
		internal void AddRef()
		{
			if (m_refCount < uint.MaxValue)
			{
				m_refCount++;
				m_timeStamp = Time.time;
			}
		}

		/// <summary>
		/// The count never goes below zero.
		/// </summary>
		internal void ReleaseRef()
		{
			if (m_refCount > 0)
			{
				m_refCount--;
			}
		}

		/// <summary>
		/// Frees only when no references remain. Scene bundles are unloaded with false, so objects
		/// already loaded from them stay alive; anything else is destroyed immediately, assets
		/// included.
		/// </summary>
		internal void Destroy()
		{
			if (m_refCount <= 0)
			{
				if (m_unityObj != null)
				{
					bool isSceneBundle = isAB && (m_resType == TJResObjectType.Scene || m_resType == TJResObjectType.ScenePackage);
					if (isSceneBundle)
					{
						(m_unityObj as AssetBundle).Unload(false);
					}
					else
					{
						Object.DestroyImmediate(m_unityObj, true);
					}
					m_unityObj = null;
				}
				m_refCount = 0;
			}
		}

		internal static string GenerateKey(TJResObjectType type, string name)
		{
			return type.ToString() + "&&" + name;
		}

		/// <summary>
		/// Tells the pool to drop each request ID, then empties the local dictionary.
		/// </summary>
		internal void ClearCallBack()
		{
			if (m_callbackDic.Count > 0)
			{
				foreach (string requestID in m_callbackDic.Keys)
				{
					UFResource.UFResObjPool.RemoveCallbackFromResourceObject(requestID);
				}
				m_callbackDic.Clear();
			}
		}

		internal void InvokeCallback()
		{
			foreach (System.Delegate callback in m_callbackDic.Values)
			{
				InvokeCallback(callback);
			}
			m_callbackDic.Clear();
		}

		internal void InvokeCallback(System.Delegate callback)
		{
			// Callbacks run only on a Valid resource. The argument is the text for Text and
			// Script, the name for scenes, raw bytes for Download and the Unity object for
			// object-like types; any other type invokes nothing.
			if (Status != Status.Valid || callback == null || callback.Method == null)
				return;

			TJResObjectType type = UFLoaderObjectType;
			object[] args = null;
			if (type == TJResObjectType.Text || type == TJResObjectType.Script)
			{
				args = new object[] { m_resTxt };
			}
			else if (type == TJResObjectType.ScenePackage || type == TJResObjectType.Scene)
			{
				args = new object[] { m_resName };
			}
			else if (type == TJResObjectType.Download)
			{
				args = new object[] { m_downloadBytes };
			}
			else if (type == TJResObjectType.Object || type == default(TJResObjectType) || type == TJResObjectType.Font
				|| type == TJResObjectType.Atlas || type == TJResObjectType.Data)
			{
				args = new object[] { m_unityObj };
			}

			if (args != null)
			{
				// Invoked by reflection, so the target method must take exactly one parameter that
				// accepts the chosen argument.
				callback.Method.Invoke(callback.Target, args);
			}
		}

		public void RemoveCallback(string requestID)
		{
			if (m_callbackDic.ContainsKey(requestID))
			{
				m_callbackDic.Remove(requestID);
			}
		}

		internal byte[] DownloadBytes
		{
			set
			{
				m_downloadBytes = value;
			}
		}

		internal bool IsValid
		{
			get
			{
				return m_status == Status.Valid;
			}
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		internal float LastUseTime
		{
			get
			{
				return m_timeStamp;
			}
		}

		internal uint RefCount
		{
			get
			{
				return m_refCount;
			}
		}

		internal string ResText
		{
			get
			{
				return m_resTxt;
			}
			set
			{
				m_resTxt = value;
			}
		}

		public string ResName
		{
			get
			{
				return m_resName;
			}
		}

		internal Status Status
		{
			get
			{
				return m_status;
			}
			set
			{
				m_status = value;
			}
		}

		internal TJResObjectType UFLoaderObjectType
		{
			get
			{
				return m_resType;
			}
		}

		public Object UnityObject
		{
			get
			{
				return m_unityObj;
			}
			set
			{
				m_unityObj = value;
			}
		}
	}

	internal class UFResourceTask
	{
		protected UFResourceObject m_resObj;

		protected UFResRootScript m_script;

		internal UFResourceTask(UFResourceObject resObj, UFResRootScript script)
		{
			m_resObj = resObj;
			m_script = script;
		}

		internal UFResourceObject ResObj
		{
			get
			{
				return m_resObj;
			}
		}
	}
}
