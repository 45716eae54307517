// Engine stand-in (UnityEngine): Object, GameObject and ScriptableObject, with the object registry,
// Find/FindObjectOfType, Destroy at the end of the frame, and Instantiate cloning a GameObject tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal readonly int m_id = System.Threading.Interlocked.Increment(ref nextId);
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] internal bool m_pendingDestroy;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public int GetInstanceID() { return m_id; }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		/// <summary>`if (obj)`: true while the object exists.</summary>
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroyed at the end of the current frame (the next frame's end when called between frames).</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_pendingDestroy) return;
			obj.m_pendingDestroy = true;
			Engine.destroyQueue.Add(obj);
		}

		/// <summary>
		/// The allowDestroyingAssets flag is ignored, so the object is destroyed at once in every
		/// case; Unity refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

		/// <summary>There are no scene loads here, so every object already survives them.</summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in FindObjectsOfType(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var o in FindObjectsOfType(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		/// <summary>Active objects and their components of that type (no prefab templates, no inactive objects).</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in Engine.objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		/// <summary>Root of a prefab the host registered: its tree is never active in the hierarchy.</summary>
		[NonSerialized] internal bool m_isTemplate;
		bool m_activeSelf = true;
		string m_tag = "Untagged";

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			m_transform = rect ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.objects.Add(this);
			foreach (var t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_isTemplate || m_destroyed) return false;
				var p = m_transform.m_parent;
				return p == null || p.m_gameObject.activeInHierarchy;
			}
		}

		/// <summary>Runs Awake/OnEnable/OnDisable down the hierarchy for every object whose state changes.</summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.RefreshTree(this);
		}

		internal void SetActiveQuiet(bool value) { m_activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform)) return Engine.MakeRectTransform(this);
			if (Engine.NeedsRectTransform(componentType)) Engine.MakeRectTransform(this);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.behaviours.Add(mb);
				Engine.Refresh(mb);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in m_components)
				if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		/// <summary>Depth first from this object; inactive objects only with includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (var child in go.m_transform.m_children.ToArray()) Collect(child.m_gameObject, includeInactive, list);
		}

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (var t = m_transform; t != null; t = t.m_parent)
			{
				if (!includeInactive && !t.m_gameObject.activeInHierarchy) continue;
				var c = t.m_gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>An active object by name, or by path "root/child/..." from a root object.</summary>
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (var go in Engine.objects.ToArray())
					if (!go.m_destroyed && go.name == name && go.activeInHierarchy) return go;
				return null;
			}
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string rootName = slash < 0 ? path : path.Substring(0, slash);
			foreach (var go in Engine.objects.ToArray())
			{
				if (go.m_destroyed || go.m_transform.m_parent != null || go.name != rootName || !go.activeInHierarchy) continue;
				var t = slash < 0 ? go.m_transform : go.m_transform.Find(path.Substring(slash + 1));
				if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>The first active object with that tag.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag just finds nothing and gives null in this stub; Unity throws for a
			// tag that is not defined.
			foreach (var go in Engine.objects.ToArray())
				if (!go.m_destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	/// <summary>
	/// Object.Instantiate: copies a GameObject tree with its components. Field values are copied
	/// (serializable classes, arrays and lists by value; other reference objects are left as the new
	/// component's constructor made them); references to objects inside the source tree are pointed at
	/// their clones. Awake/OnEnable then run on the active clones.
	/// </summary>
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var sourceGo = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).m_gameObject : null;
			if (sourceGo == null)
			{
				var copy = (Object)CreateLike(original.GetType());
				var single = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { { original, copy } };
				CopyFields(original, copy, single);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var rootClone = CloneTree(sourceGo, map);
			rootClone.name = sourceGo.name + "(Clone)";
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			Engine.RefreshTree(rootClone);
			return original is GameObject ? (Object)rootClone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.m_transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.SetActiveQuiet(src.activeSelf);
			go.tag = src.tag;
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			foreach (var c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)CreateLike(c.GetType());
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				if (copy is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)copy);
				map[c] = copy;
			}
			foreach (var child in src.m_transform.m_children)
			{
				var childClone = CloneTree(child.m_gameObject, map);
				childClone.m_transform.m_parent = go.m_transform;
				go.m_transform.m_children.Add(childClone.m_transform);
			}
			return go;
		}

		static object CreateLike(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied whether or not they carry [SerializeField], since
					// only [NonSerialized] and readonly fields are skipped; Unity's Instantiate
					// copies only the fields it serializes (public or [SerializeField]), so other
					// private fields keep their constructor values there.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					object value;
					if (TryCopyValue(f.GetValue(from), f.FieldType, map, out value)) f.SetValue(to, value);
				}
			}
		}

		/// <summary>False when the value is of a kind Unity does not serialize (the clone keeps its own).</summary>
		static bool TryCopyValue(object v, Type declared, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (v == null) return !(typeof(Delegate).IsAssignableFrom(declared));
			var type = v.GetType();
			if (v is Object)
			{
				object mapped;
				if (map.TryGetValue(v, out mapped)) result = mapped;
				return true;
			}
			if (type.IsValueType || v is string) return true;
			if (v is Delegate) return false;
			object done;
			if (map.TryGetValue(v, out done)) { result = done; return true; }
			if (type.IsArray)
			{
				var src = (Array)v;
				var arr = Array.CreateInstance(type.GetElementType(), src.Length);
				map[v] = arr;
				for (int i = 0; i < src.Length; i++)
				{
					object e;
					if (TryCopyValue(src.GetValue(i), type.GetElementType(), map, out e)) arr.SetValue(e, i);
				}
				result = arr;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				var elem = type.GetGenericArguments()[0];
				foreach (var item in (IList)v)
				{
					object e;
					list.Add(TryCopyValue(item, elem, map, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
			{
				var copy = CreateLike(type);
				map[v] = copy;
				CopyFields(v, copy, map);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
