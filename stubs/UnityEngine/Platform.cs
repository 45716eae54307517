// Engine stand-in (UnityEngine): the device side: Application, PlayerPrefs (a JSON file in
// persistentDataPath), SystemInfo, Screen and WWW (a real HTTP request, or a file:// read).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		/// <summary>env UNITY_DATA_PATH, else a folder in the temp directory.</summary>
		public static string dataPath
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				var path = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-stand-in-data") : env;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>env UNITY_PERSISTENT_PATH, else dataPath.</summary>
		public static string persistentDataPath
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
				if (string.IsNullOrEmpty(env)) return dataPath;
				Directory.CreateDirectory(env);
				return env;
			}
		}

		/// <summary>
		/// This stub always reports LinuxPlayer, whatever the host runs on; Unity reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Runs OnApplicationQuit on the behaviours and sets EngineHost.QuitRequested.</summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.CallAll("OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}

		/// <summary>
		/// This stub only logs the URL; Unity opens it in the device's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }

		/// <summary>No renderer: writes a 1x1 placeholder PNG (a relative name goes under persistentDataPath).</summary>
		public static void CaptureScreenshot(string filename)
		{
			var path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, System.Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
			Console.WriteLine("Application.CaptureScreenshot " + path);
		}
	}

	/// <summary>Saved to persistentDataPath/PlayerPrefs.json on every change; EngineHost.Reset reloads it.</summary>
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null) Load();
				return prefs;
			}
		}

		internal static void Load()
		{
			lock (gate)
			{
				prefs = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return;
				using (var doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
					foreach (var p in doc.RootElement.EnumerateObject())
						foreach (var kind in p.Value.EnumerateObject())
						{
							if (kind.Name == "int") prefs[p.Name] = kind.Value.GetInt32();
							else if (kind.Name == "float") prefs[p.Name] = kind.Value.GetSingle();
							else prefs[p.Name] = kind.Value.GetString();
						}
			}
		}

		public static void Save()
		{
			lock (gate)
			{
				var root = new Dictionary<string, Dictionary<string, object>>();
				foreach (var p in Prefs)
					root[p.Key] = new Dictionary<string, object> { { p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Value } };
				File.WriteAllText(FilePath, JsonSerializer.Serialize(root));
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (gate)
			{
				object v;
				return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
			}
		}

		static void Set(string key, object value)
		{
			lock (gate) Prefs[key] = value;
			Save();
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
		public static void DeleteAll()
		{
			lock (gate) Prefs.Clear();
			Save();
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Linux stand-in device"; } }

		/// <summary>env UNITY_DEVICE_ID, else a stable id made from the machine and user name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				if (!string.IsNullOrEmpty(env)) return env;
				var hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 720x1280 in this stub; Unity reports the current screen or
		/// window size. Setting sleepTimeout only stores the value here.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class WWWForm { }

	/// <summary>
	/// The request runs in the background from the constructor: a GET (a POST with a form), or a file
	/// read for file:// URLs. A coroutine that yields it waits until it ends; error is null on success.
	/// </summary>
	public sealed class WWW : IDisposable, IEngineWait
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] m_bytes;
		string m_error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Console.WriteLine("WWW " + (form == null ? "GET " : "POST ") + url);
			task = Task.Run(() => Fetch(form));
		}

		public string url { get; private set; }
		bool IEngineWait.Done { get { return task.IsCompleted; } }
		public float progress { get { return task.IsCompleted ? 1f : 0f; } }
		public string error { get { return task.IsCompleted ? m_error : null; } }
		public byte[] bytes { get { return task.IsCompleted && m_bytes != null ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }

		async Task Fetch(WWWForm form)
		{
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					m_bytes = File.ReadAllBytes(Uri.UnescapeDataString("/" + url.Substring(5).TrimStart('/')));
					return;
				}
				// The form's fields are never sent: a POST always carries an empty url-encoded
				// body here, whereas Unity posts the fields added to the WWWForm.
				var content = form == null ? null : new FormUrlEncodedContent(new KeyValuePair<string, string>[0]);
				using (var resp = form == null ? await http.GetAsync(url) : await http.PostAsync(url, content))
				{
					m_bytes = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}
	}
}
