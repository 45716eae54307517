// Engine stand-in (UnityEngine.UI): the UI components hold what is set; there is no renderer or layout
// pass.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Color m_color = Color.white;
		public virtual Color color { get { return m_color; } set { m_color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string m_text = "";
		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		float m_fillAmount = 1f;
		/// <summary>Kept within 0..1, as Unity keeps it.</summary>
		public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow { }

	public class Selectable : UIBehaviour
	{
		bool m_interactable = true;
		public bool interactable { get { return m_interactable; } set { m_interactable = value; } }
	}

	/// <summary>
	/// Unity's Button has an onClick event; this stub has none, so nothing can be clicked or
	/// listened to.
	/// </summary>
	public class Button : Selectable { }

	public class Slider : Selectable
	{
		float m_value;
		/// <summary>Kept within 0..1 (the default range).</summary>
		public virtual float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
	}

	public class InputField : Selectable
	{
		string m_text = "";
		public string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public class ScrollRect : UIBehaviour
	{
		/// <summary>Nothing scrolls by itself here.</summary>
		public void StopMovement() { }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		Vector2 m_cellSize = new Vector2(100, 100);
		Vector2 m_spacing = Vector2.zero;
		public Vector2 cellSize { get { return m_cellSize; } set { m_cellSize = value; } }
		public Vector2 spacing { get { return m_spacing; } set { m_spacing = value; } }
	}
}
