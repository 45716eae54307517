// Engine stand-in (UnityEngine): the frame loop the host drives (EngineHost), the lifecycle messages in
// Unity's order, coroutines, Time, Input and Debug.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>What the engine would do: the host (example/ and tests) builds objects, runs frames and taps.</summary>
	public static class EngineHost
	{
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Destroys every object, clears prefabs, coroutines and pending input, resets Time and reloads
		/// PlayerPrefs from disk.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in Engine.objects.ToArray())
				if (go.m_transform.m_parent == null) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.behaviours.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			Engine.prefabs.Clear();
			Resources.ClearCache();
			Message m;
			while (Engine.messages.TryDequeue(out m)) { }
			Time.Reset();
			Input.Reset();
			QuitRequested = false;
			PlayerPrefs.Load();
		}

		/// <summary>
		/// One frame: queued messages, Start of new behaviours, Update, coroutines, LateUpdate, OnGUI,
		/// end-of-frame coroutines and destroys.
		/// </summary>
		public static void Frame(float deltaTime = 1 / 30f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			Message m;
			while (Engine.messages.TryDequeue(out m)) Engine.Deliver(m);
			Engine.RunStarts();
			Engine.CallAll("Update");
			Engine.StepCoroutines(false);
			Engine.CallAll("LateUpdate");
			Engine.CallAll("OnGUI");
			Engine.StepCoroutines(true);
			Engine.EndOfFrame();
			Input.EndFrame();
		}

		/// <summary>Runs frames covering that much game time.</summary>
		public static void Run(float seconds, float deltaTime = 1 / 30f)
		{
			float end = Time.time + seconds - deltaTime / 2;
			do Frame(deltaTime); while (Time.time < end);
		}

		/// <summary>Runs frames until cond holds (checked before each frame); false if maxSeconds pass first.</summary>
		public static bool RunUntil(Func<bool> cond, float maxSeconds, float deltaTime = 1 / 30f)
		{
			float end = Time.time + maxSeconds;
			while (!cond())
			{
				if (Time.time >= end) return false;
				Frame(deltaTime);
			}
			return true;
		}

		public static void Tap(GameObject go) { Tap(go, Vector2.zero); }

		/// <summary>
		/// A click at that local point of the object: Input.mousePosition is set to its world position plus
		/// the point, and its enabled IPointerClickHandler components run.
		/// </summary>
		public static void Tap(GameObject go, Vector2 localPoint)
		{
			Vector3 p = go.transform.position;
			Input.mousePosition = new Vector3(p.x + localPoint.x, p.y + localPoint.y, 0);
			Input.Click();
			if (!go.activeInHierarchy) { Debug.LogWarning("Tap on inactive object " + go.name); return; }
			var data = new PointerEventData(null) { position = Input.mousePosition };
			// The enabled handlers are gathered before any runs, as Unity does.
			foreach (var h in System.Array.FindAll(go.GetComponents<IPointerClickHandler>(), Enabled))
				Guard(() => h.OnPointerClick(data));
		}

		/// <summary>An exception in a handler is logged and the rest go on, as in Unity.</summary>
		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static bool Enabled(object handler)
		{
			var b = handler as Behaviour;
			return b == null || b.isActiveAndEnabled;
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>
		/// Registers a prefab: Resources.Load&lt;GameObject&gt;(name) returns the template and Instantiate
		/// clones it. The template tree never counts as active (no Find, no Update); its own active flag is
		/// set so that clones come out active. Build it under SetActive(false) so its scripts don't wake.
		/// </summary>
		public static void RegisterPrefab(string name, GameObject template)
		{
			template.m_isTemplate = true;
			template.SetActiveQuiet(true);
			if (template.m_transform.m_parent != null) template.m_transform.SetParentQuiet(null, false);
			Engine.RefreshTree(template);
			Engine.prefabs[name] = template;
		}

		/// <summary>
		/// Queued from any thread (how a native plug-in's UnitySendMessage arrives); at the start of the
		/// next frame the active object of that name gets the method called with the string.
		/// </summary>
		public static void SendMessage(string objectName, string method, string arg)
		{
			Engine.messages.Enqueue(new Message { objectName = objectName, method = method, arg = arg });
		}
	}

	struct Message { public string objectName, method, arg; }

	/// <summary>The engine's internal state and its lifecycle/coroutine machinery.</summary>
	static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly ConcurrentQueue<Message> messages = new ConcurrentQueue<Message>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo found;
			lock (methodCache)
			{
				if (methodCache.TryGetValue(key, out found)) return found;
				for (var t = type; t != null && found == null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) { found = m; break; }
				methodCache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message method (any access) if the object's class has one; exceptions are logged, as Unity does.</summary>
		internal static void CallMessage(object target, string name)
		{
			var m = FindMethod(target.GetType(), name, 0);
			if (m == null) return;
			try
			{
				var result = m.Invoke(target, null);
				var routine = result as IEnumerator;
				if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		/// <summary>Brings a behaviour's lifecycle in line with its object: Awake, then OnEnable or OnDisable.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_gameObject == null) return;
			bool active = mb.m_gameObject.activeInHierarchy;
			if (active && !mb.m_awoken)
			{
				mb.m_awoken = true;
				CallMessage(mb, "Awake");
				active = mb.m_gameObject.activeInHierarchy;
			}
			bool live = active && mb.enabled && mb.m_awoken && !mb.m_destroyed;
			if (live && !mb.m_live)
			{
				mb.m_live = true;
				CallMessage(mb, "OnEnable");
			}
			else if (!live && mb.m_live)
			{
				mb.m_live = false;
				CallMessage(mb, "OnDisable");
			}
			if (!mb.m_gameObject.activeInHierarchy) StopCoroutines(mb);
		}

		/// <summary>Refresh for every behaviour of the object and its children, parents first.</summary>
		internal static void RefreshTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (var child in go.m_transform.m_children.ToArray())
				RefreshTree(child.m_gameObject);
		}

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (var mb in behaviours.ToArray())
				{
					if (mb.m_started || !mb.m_live || mb.m_destroyed) continue;
					mb.m_started = true;
					any = true;
					CallMessage(mb, "Start");
				}
				if (!any) break;
			}
		}

		internal static void CallAll(string message)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.m_started && mb.m_live && !mb.m_destroyed) CallMessage(mb, message);
		}

		/// <summary>Host SendMessage: the method with one string argument (or none) on each behaviour of the object.</summary>
		internal static void Deliver(Message m)
		{
			var go = GameObject.Find(m.objectName);
			if (go == null) { Debug.LogWarning("SendMessage " + m.method + ": no active object named " + m.objectName); return; }
			bool received = false;
			foreach (var c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				var one = FindMethod(c.GetType(), m.method, 1);
				var method = one != null && one.GetParameters()[0].ParameterType.IsAssignableFrom(typeof(string)) ? one : FindMethod(c.GetType(), m.method, 0);
				if (method == null) continue;
				received = true;
				try { method.Invoke(c, method.GetParameters().Length == 1 ? new object[] { m.arg } : null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
			if (!received) Debug.LogWarning("SendMessage " + m.method + " has no receiver on " + m.objectName);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.ToArray())
				if (co.owner == owner) co.Stop();
		}

		internal static void StepCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.waitsForEndOfFrame == endOfFrame && co.Ready()) co.Step();
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy ----

		internal static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				DestroyTree(go);
				return;
			}
			var c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				DestroyComponent(c);
				c.m_gameObject.m_components.Remove(c);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray()) DestroyComponent(c);
			foreach (var child in go.m_transform.m_children.ToArray()) DestroyTree(child.m_gameObject);
			go.m_destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !mb.m_destroyed)
			{
				StopCoroutines(mb);
				if (mb.m_live) { mb.m_live = false; CallMessage(mb, "OnDisable"); }
				if (mb.m_awoken) CallMessage(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}

		// ---- RectTransform ----

		/// <summary>UI components need a RectTransform, as Unity's RequireComponent gives them.</summary>
		internal static bool NeedsRectTransform(Type t)
		{
			return typeof(UI.Graphic).IsAssignableFrom(t) || typeof(UI.Selectable).IsAssignableFrom(t) || typeof(Canvas).IsAssignableFrom(t)
				|| typeof(UI.LayoutGroup).IsAssignableFrom(t) || typeof(UI.ScrollRect).IsAssignableFrom(t);
		}

		/// <summary>Replaces the object's Transform by a RectTransform keeping its place in the tree.</summary>
		internal static RectTransform MakeRectTransform(GameObject go)
		{
			var old = go.m_transform;
			if (old is RectTransform) return (RectTransform)old;
			var rt = new RectTransform { m_gameObject = go, localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
			rt.m_parent = old.m_parent;
			if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			rt.m_children = old.m_children;
			foreach (var c in rt.m_children) c.m_parent = rt;
			go.m_components[0] = rt;
			go.m_transform = rt;
			old.m_destroyed = true;
			return rt;
		}
	}

	public class YieldInstruction { }

	/// <summary>Something a coroutine can wait on until it is done (WWW and the async requests).</summary>
	interface IEngineWait { bool Done { get; } }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// A running routine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits on.
	/// null or any other value waits one frame; WaitForSeconds waits game time; WaitForEndOfFrame the
	/// end of this frame; a WWW/AsyncOperation until done; a Coroutine until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal bool waitsForEndOfFrame;
		object waitOn;
		int readyFrame;
		float readyTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop() { done = true; stack.Clear(); }

		internal bool Ready()
		{
			if (waitOn == null) return Time.frameCount >= readyFrame;
			if (waitOn is WaitForSeconds) return Time.time >= readyTime;
			if (waitOn is WaitForEndOfFrame) return true;
			if (waitOn is Coroutine) return ((Coroutine)waitOn).done;
			if (waitOn is IEngineWait) return ((IEngineWait)waitOn).Done;
			return true;
		}

		internal void Step()
		{
			waitOn = null;
			waitsForEndOfFrame = false;
			while (!done && stack.Count > 0)
			{
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (done) return;
				if (!moved)
				{
					stack.Pop();
					continue;
				}
				var v = top.Current;
				if (v is IEnumerator) { stack.Push((IEnumerator)v); continue; }
				if (v is Coroutine && ((Coroutine)v).done) continue;
				if (v is WaitForSeconds) readyTime = Time.time + ((WaitForSeconds)v).seconds;
				else if (v is WaitForEndOfFrame) waitsForEndOfFrame = true;
				else if (!(v is Coroutine) && !(v is IEngineWait)) { readyFrame = Time.frameCount + 1; v = null; }
				waitOn = v;
				return;
			}
			done = true;
		}
	}

	public static class Time
	{
		static float s_time, s_deltaTime, s_realtime;
		static int s_frameCount;

		/// <summary>Game time at the start of this frame.</summary>
		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		/// <summary>Advances with the frames the host runs.</summary>
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void Advance(float dt)
		{
			s_deltaTime = dt;
			s_time += dt;
			s_realtime += dt;
			s_frameCount++;
		}
		internal static void Reset() { s_time = s_deltaTime = s_realtime = 0; s_frameCount = 0; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly object gate = new object();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		static bool pendingClick, frameClick;

		/// <summary>The point of the host's last tap.</summary>
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key); }
		/// <summary>A tap is a press and release within the next frame.</summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && frameClick; }
		public static bool GetMouseButton(int button) { return button == 0 && frameClick; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && frameClick; }

		internal static void Press(KeyCode key) { lock (gate) pendingKeys.Add(key); }
		internal static void Click() { lock (gate) pendingClick = true; }
		internal static void BeginFrame()
		{
			lock (gate)
			{
				frameKeys.UnionWith(pendingKeys);
				pendingKeys.Clear();
				frameClick = pendingClick;
				pendingClick = false;
			}
		}
		internal static void EndFrame() { lock (gate) { frameKeys.Clear(); frameClick = false; } }
		internal static void Reset()
		{
			lock (gate) { pendingKeys.Clear(); frameKeys.Clear(); pendingClick = frameClick = false; }
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>One line per call on the console.</summary>
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		/// <summary>The exception with its stack on one line.</summary>
		public static void LogException(Exception exception)
		{
			Write("[Exception] ", exception.ToString().Replace("\r", "").Replace("\n", " | "));
		}
	}
}
