// Engine stand-in (UnityEngine): Resources and the asset types. Assets are files under the Resources
// root (env UNITY_RESOURCES, else <app folder>/Resources): TextAsset = <path>.json|.txt|.bytes,
// a ScriptableObject = <path>.json holding its fields; prefabs are templates the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };

		internal static string Root
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
			}
		}

		internal static void ClearCache() { lock (cache) cache.Clear(); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>A registered prefab, else a TextAsset file.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Engine.prefabs.TryGetValue(path, out prefab)) return prefab;
			// Without a type, only registered prefabs and text files are found in this stub; Unity
			// returns an asset of any type stored at that path.
			return Load(path, typeof(TextAsset));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			var type = systemTypeInstance;
			GameObject prefab;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!Engine.prefabs.TryGetValue(path, out prefab)) return null;
				return type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
			}
			if (type == typeof(Object)) return Load(path);
			string key = type.FullName + ":" + path;
			lock (cache)
			{
				Object found;
				if (cache.TryGetValue(key, out found)) return found;
				found = LoadFile(path, type);
				if (found != null) cache[key] = found;
				return found;
			}
		}

		static Object LoadFile(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				foreach (var ext in textExtensions)
				{
					var file = Path.Combine(Root, path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
				return null;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				var file = Path.Combine(Root, path + ".json");
				if (!File.Exists(file)) return null;
				var so = (ScriptableObject)Activator.CreateInstance(type, true);
				using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
					AssetJson.Fill(so, doc.RootElement);
				so.name = Path.GetFileName(path);
				return so;
			}
			return null;
		}

		/// <summary>Loads at once; the request is already done when yielded.</summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }
	}

	/// <summary>Fills an asset's public fields (and [Serializable] classes, arrays and lists inside it) from JSON.</summary>
	static class AssetJson
	{
		internal static void Fill(object target, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			for (var t = target.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !f.IsPublic) continue;
					JsonElement value;
					if (!TryGet(json, f.Name, out value)) continue;
					f.SetValue(target, Convert(value, f.FieldType));
				}
			}
		}

		static bool TryGet(JsonElement json, string name, out JsonElement value)
		{
			if (json.TryGetProperty(name, out value)) return true;
			foreach (var p in json.EnumerateObject())
				if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) { value = p.Value; return true; }
			return false;
		}

		internal static object Convert(JsonElement v, Type type)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if (type.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
			if (type.IsPrimitive || type == typeof(decimal))
			{
				double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble();
				return System.Convert.ChangeType(d, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (type == typeof(Sprite)) return v.ValueKind == JsonValueKind.String ? Sprite.Placeholder(v.GetString()) : null;
			if (typeof(Object).IsAssignableFrom(type)) return v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), type) : null;
			if (type.IsArray)
			{
				var elem = type.GetElementType();
				var items = new List<object>();
				foreach (var e in v.EnumerateArray()) items.Add(Convert(e, elem));
				var arr = Array.CreateInstance(elem, items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var e in v.EnumerateArray()) list.Add(Convert(e, type.GetGenericArguments()[0]));
				return list;
			}
			var obj = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			Fill(obj, v);
			return obj;
		}
	}

	public class AsyncOperation : YieldInstruction, IEngineWait
	{
		public float progress { get { return Done ? 1f : 0f; } }
		internal virtual bool Done { get { return true; } }
		bool IEngineWait.Done { get { return Done; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		readonly Object m_asset;
		internal ResourceRequest(Object asset) { m_asset = asset; }
		public Object asset { get { return m_asset; } }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		/// <summary>The bytes as UTF-8 (a byte-order mark is dropped).</summary>
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		readonly int width;
		readonly Color[] m_pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			m_pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color) { m_pixels[y * width + x] = color; }
		/// <summary>No GPU: nothing to upload.</summary>
		public void Apply() { }
	}

	/// <summary>Art is not present: a sprite is a named blank with the size it was given.</summary>
	public sealed class Sprite : Object
	{
		Rect m_rect;
		public Rect rect { get { return m_rect; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The texture and pivot are ignored here, so the sprite holds only the rect; Unity
			// builds the sprite from the texture region and pivot.
			return new Sprite { m_rect = rect };
		}

		internal static Sprite Placeholder(string name) { return new Sprite { name = name }; }
	}

	public sealed class AudioClip : Object { }

	/// <summary>Bundles hold no assets here: LoadAsset finds nothing.</summary>
	public sealed class AssetBundle : Object
	{
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			Debug.Log("AssetBundle.LoadFromMemoryAsync(" + (binary == null ? 0 : binary.Length) + " bytes): no bundle assets in the stand-in");
			// Any bytes, even null or invalid ones, give a bundle in this stub; Unity's request
			// yields a null assetBundle and logs an error when the data is not a valid bundle.
			return new AssetBundleCreateRequest(new AssetBundle());
		}
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		readonly AssetBundle m_bundle;
		internal AssetBundleCreateRequest(AssetBundle bundle) { m_bundle = bundle; }
		public AssetBundle assetBundle { get { return m_bundle; } }
	}
}
