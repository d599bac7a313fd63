// Stand-in for the Unity engine: the built-in components that src/ uses. Nothing is drawn and no
// physics is simulated; each keeps what is set on it and says in ToString() what it shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}

	/// <summary>
	/// Forces change the velocities at once, by mode and mass; nothing moves the body.
	/// </summary>
	public class Rigidbody : Component
	{
		[SerializeField] float m_Mass = 1;
		[SerializeField] bool m_UseGravity = true;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] float m_MaxAngularVelocity = 7;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public float maxAngularVelocity { get { return m_MaxAngularVelocity; } set { m_MaxAngularVelocity = value; } }

		/// <summary>
		/// Here velocity changes at once. In Unity the force only takes effect at the next physics
		/// step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic)
				velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			Vector3 spin = angularVelocity + Change(torque, mode);
			if (spin.magnitude > maxAngularVelocity)
				spin = spin.normalized * maxAngularVelocity;
			angularVelocity = spin;
		}

		Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return force / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return force / mass;
				default: return force;
			}
		}

		public override string ToString()
		{
			return "Rigidbody velocity " + velocity + " spin " + angularVelocity + (isKinematic ? " kinematic" : "");
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(string name = "Material") { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			values = new Dictionary<string, object>(source.values);
		}

		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? (float)v : 0; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST"] = value; }
		public Vector2 GetTextureOffset(string name) { return values.TryGetValue(name + "_ST", out var v) ? (Vector2)v : Vector2.zero; }

		public override string ToString()
		{
			return name + string.Concat(values.Select(p => " " + p.Key + "=" + (p.Value is float f ? Format.F(f) : p.Value)));
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		bool ownMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; ownMaterial = false; }
		}

		/// <summary>
		/// This renderer's own copy of its material, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					m_Material = m_Material == null ? new Material() : Instantiate(m_Material);
					ownMaterial = true;
				}
				return m_Material;
			}
			set { m_Material = value; ownMaterial = true; }
		}

		public override string ToString()
		{
			return GetType().Name + (enabled ? " shown " : " hidden ") + (m_Material == null ? "" : m_Material.ToString());
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }

		public override string ToString()
		{
			return "LineRenderer " + (enabled ? "shown" : "hidden") + " from " + m_Positions[0] + " to " + m_Positions[1];
		}
	}

	/// <summary>
	/// Records the clip it is asked to play.
	/// </summary>
	public class Animation : Behaviour
	{
		public string playing { get; private set; }

		/// <summary>
		/// This stub always returns true and only records the name. Unity returns false when the
		/// clip can't be played.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public override string ToString() { return "Animation " + playing; }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1;
		[SerializeField] bool m_BlocksRaycasts = true;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }

		public override string ToString() { return "CanvasGroup alpha " + Format.F(alpha) + (blocksRaycasts ? "" : " not taking taps"); }
	}

	/// <summary>
	/// A blank placeholder image with a name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	/// <summary>
	/// The rect is centred on the position and sized by sizeDelta; anchoredPosition is the local
	/// position in the plane.
	/// </summary>
	public class RectTransform : Transform
	{
		[SerializeField] public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Here rect is always sizeDelta around the centre. In Unity it depends on anchors and
		/// pivot, and sizeDelta equals the size only when the anchors coincide.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		public override string ToString()
		{
			float turn = localRotation.eulerAngles.z;
			return "RectTransform at " + anchoredPosition + " size " + sizeDelta + (turn == 0 ? "" : " turned " + Format.F(turn));
		}
	}
}
