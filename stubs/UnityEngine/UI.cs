// Stand-in for the Unity engine: the UI components and events that src/ uses. No layout engine and
// no drawing; each keeps what is set on it and says in ToString() what it shows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (var listener in listeners.ToArray())
				listener();
		}
	}
}

namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] SpriteState m_SpriteState;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		/// <summary>
		/// ToString here tells what the element shows, unlike Unity, where an object's ToString
		/// gives its name and type.
		/// </summary>
		public override string ToString() { return "Button" + (interactable ? "" : " not interactable"); }
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";

		public override string ToString() { return "InputField \"" + text + "\""; }
	}

	public abstract class Graphic : UIBehaviour
	{
		static readonly Material defaultMaterial = new Material("Default UI Material");

		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

		public Material material
		{
			get { return m_Material ?? defaultMaterial; }
			set { m_Material = value; }
		}

		/// <summary>
		/// The quad of the rect in this graphic's colour, as the mesh effects on this object leave it.
		/// </summary>
		public List<UIVertex> GetVertices()
		{
			Rect r = GetComponent<RectTransform>() is RectTransform rt ? rt.rect : new Rect(0, 0, 0, 0);
			var corners = new[] { new Vector3(r.x, r.y), new Vector3(r.x, r.y + r.height), new Vector3(r.x + r.width, r.y + r.height), new Vector3(r.x + r.width, r.y) };
			var helper = new VertexHelper();
			foreach (int i in new[] { 0, 1, 2, 2, 3, 0 })
				helper.vertices.Add(new UIVertex { position = corners[i], color = color });
			foreach (var effect in GetComponents<BaseMeshEffect>())
				effect.ModifyMesh(helper);
			return helper.vertices;
		}

		/// <summary>
		/// The material when one is set, and the vertex colours when a mesh effect changes them.
		/// </summary>
		protected string Shading()
		{
			string shown = m_Material == null ? "" : " material " + m_Material;
			if (!GetComponents<BaseMeshEffect>().Any())
				return shown;
			var vertices = GetVertices().OrderBy(v => v.position.y).ToList();
			return shown + " shaded " + vertices[0].color + " to " + vertices[vertices.Count - 1].color;
		}
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		public override string ToString()
		{
			return "Image " + (sprite == null ? "" : sprite.name + " ") + color + (fillAmount < 1 ? " filled " + Format.F(fillAmount) : "") + Shading();
		}
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value; } }

		public override string ToString() { return "Text \"" + text + "\" " + color + Shading(); }
	}

	/// <summary>
	/// Only keeps the mode; unlike Unity, whose fitter resizes its RectTransform, nothing is
	/// resized, and there is no aspectRatio.
	/// </summary>
	public class AspectRatioFitter : UIBehaviour
	{
		public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

		[SerializeField] AspectMode m_AspectMode;

		public AspectMode aspectMode { get { return m_AspectMode; } set { m_AspectMode = value; } }

		public override string ToString() { return "AspectRatioFitter " + aspectMode; }
	}

	/// <summary>
	/// Only stores its settings; children are never placed in cells, unlike Unity, where the group
	/// arranges them.
	/// </summary>
	public class GridLayoutGroup : UIBehaviour
	{
		public enum Axis { Horizontal, Vertical }

		[SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
		[SerializeField] Vector2 m_Spacing;
		[SerializeField] Axis m_StartAxis;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public Axis startAxis { get { return m_StartAxis; } set { m_StartAxis = value; } }

		public override string ToString() { return "GridLayoutGroup cells " + cellSize; }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>
	/// A mesh held as a stream of triangles, three vertices each.
	/// </summary>
	public class VertexHelper
	{
		internal readonly List<UIVertex> vertices = new List<UIVertex>();

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(vertices);
		}

		public void Clear() { vertices.Clear(); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { vertices.AddRange(verts); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
