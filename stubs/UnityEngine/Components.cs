// Engine stand-in (UnityEngine): Component, Behaviour, MonoBehaviour, Transform/RectTransform and the
// other built-in components src uses (Camera, Canvas, CanvasGroup, Renderer). No renderer: positions
// are plain sums of local offsets (rotation and scale do not move children).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(false); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		/// <summary>Switching it runs OnEnable/OnDisable when the object is active.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour && m_gameObject != null) Engine.Refresh((MonoBehaviour)this);
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken;
		[NonSerialized] internal bool m_started;
		/// <summary>OnEnable has run and OnDisable has not run since.</summary>
		[NonSerialized] internal bool m_live;

		/// <summary>Runs the routine now up to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var co in Engine.coroutines.ToArray())
				if (co.owner == this && co.root == routine) co.Stop();
		}

	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Vector3 m_localScale = Vector3.one;
		Vector3 m_localEulerAngles;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localEulerAngles; } set { m_localEulerAngles = value; } }
		/// <summary>World position: the parent's position plus the local position.</summary>
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
		}
		public void Rotate(Vector3 eulers) { m_localEulerAngles = m_localEulerAngles + eulers; }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		/// <summary>Reparents; objects whose active state changes get OnEnable/OnDisable (and Awake).</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			SetParentQuiet(parent, worldPositionStays);
			Engine.RefreshTree(m_gameObject);
		}

		internal void SetParentQuiet(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent) return;
			for (var p = parent; p != null; p = p.m_parent)
				if (p == this) throw new InvalidOperationException("Cannot make " + name + " a child of itself");
			var world = position;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null) parent.m_children.Add(this);
			if (worldPositionStays) position = world;
		}

		/// <summary>A child by name or by path "a/b"; inactive children are found too.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (var c in t.m_children)
					if (!c.m_destroyed && c.m_gameObject.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
	}

	/// <summary>
	/// The anchored position is the local position's x and y (anchors and pivot at the parent's centre),
	/// and rect is the sizeDelta centred on it.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		Vector2 m_sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }
		public Rect rect { get { return new Rect(-m_sizeDelta.x / 2, -m_sizeDelta.y / 2, m_sizeDelta.x, m_sizeDelta.y); } }
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// The screen point relative to the rectangle's world position (no camera maths): a tap the host
		/// made at a local offset of an object gives that offset back. Always true.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		/// <summary>World units are screen pixels here: the viewport is the screen scaled to 0..1.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
		/// <summary>The ray from that screen point straight into the screen.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position, direction = new Vector3(0, 0, 1) }; }
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
		public bool overrideSorting;
		public int sortingOrder;
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}
}
