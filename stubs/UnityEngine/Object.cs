// Stand-in for the Unity engine: objects, game objects, components and their transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed;
			bool yNull = y is null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives only the type name, unlike Unity, which gives the object's name followed by its
		/// type in brackets.
		/// </summary>
		public override string ToString() { return GetType().Name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is Material material)
				return (T)(Object)new Material(material) { name = material.name + "(Clone)" };
			if (original is GameObject go)
				return (T)(Object)Engine.Clone(go, null).Item1;
			var component = (Component)(Object)original;
			return (T)Engine.Clone(component.gameObject, null).Item2[component];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// In the copy, Awake and OnEnable have already run before position and rotation are
			// set, whereas Unity sets them before Awake.
			T copy = Instantiate(original);
			var t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var go = original as GameObject ?? ((Component)(Object)original).gameObject;
			var (copy, map) = Engine.Clone(go, parent);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroyQueue.Add(obj);
		}

		/// <summary>
		/// Active objects of the loaded scene only.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (var c in go.components)
					if (c is T found)
						return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		[SerializeField] bool active = true;

		public Transform transform { get; internal set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (var type in components)
				AddComponent(type);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active)
					return false;
				var parent = transform.parent;
				return parent == null ? !isPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Awaken(this);
			else if (was && !activeInHierarchy)
				Engine.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only the first type named by each RequireComponent is added here, while Unity's
			// attribute can name up to three.
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);

			if (type == typeof(RectTransform) && !(transform is RectTransform))
				return ReplaceTransform();

			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (!Engine.loading && activeInHierarchy && component is Behaviour behaviour)
				Engine.Awaken(behaviour);
			return component;
		}

		RectTransform ReplaceTransform()
		{
			var old = transform;
			var rect = new RectTransform { gameObject = this };
			rect.CopyFrom(old);
			components[components.IndexOf(old)] = rect;
			transform = rect;
			old.destroyed = true;
			return rect;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too, unlike Unity's GetComponentInParent, which by
			// default skips components on inactive objects.
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		/// <summary>
		/// Depth first, this object included; inactive objects and all below them are skipped unless
		/// includeInactive is set.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelf)
				return;
			found.AddRange(go.components.OfType<T>());
			foreach (var child in go.transform.children.ToArray())
				Collect(child.gameObject, includeInactive, found);
		}

		/// <summary>
		/// An active object by name, or by a path of names from a root such as "Canvas/Menu/Play".
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (var go in Engine.objects.ToArray())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
					continue;
				var t = go.transform.parent;
				int i = parts.Length - 2;
				for (; i >= 0 && t != null && t.name == parts[i]; i--)
					t = t.parent;
				if (i < 0 && (parts.Length == 1 || t == null))
					return go;
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on every MonoBehaviour of this object
		/// and of each of its ancestors.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null)
		{
			bool received = false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
					received |= Engine.Send(behaviour, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessageUpwards(string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		[SerializeField] public Vector3 localPosition;
		[SerializeField] public Quaternion localRotation = Quaternion.identity;
		[SerializeField] public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			// World position and rotation are kept but world scale is not, which Unity also keeps
			// by changing localScale.
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
			}
			if (!wasActive && gameObject.activeInHierarchy)
				Engine.Awaken(gameObject);
			else if (wasActive && !gameObject.activeInHierarchy)
				Engine.Deactivated(gameObject);
		}

		public void SetAsLastSibling()
		{
			// A root object keeps its place here, while Unity also moves a root to the end of the
			// scene's root order.
			if (parentTransform == null)
				return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPosition;
				return parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition) + parentTransform.position;
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		internal void CopyFrom(Transform other)
		{
			parentTransform = other.parentTransform;
			if (parentTransform != null)
				parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			children.AddRange(other.children);
			foreach (var child in children)
				child.parentTransform = this;
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
		}

		public override string ToString()
		{
			// Unlike Unity's Transform.ToString, which gives the object's name and type, this
			// reports the world position and, when rotated, the euler angles.
			return "Transform at " + position + (rotation.w == 1 ? "" : " turned " + rotation.eulerAngles);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				// Turning the behaviour off sends no OnDisable, unlike Unity.
				m_Enabled = value;
				if (value && awoken && gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
					Engine.Send(behaviour, "OnEnable", null);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	/// <summary>
	/// Awake, OnEnable, Start, FixedUpdate and Update are found by name whatever their access and
	/// called by the engine's frame.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		/// <summary>
		/// The method of that name makes the routine, given value when it takes one argument.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var method = Engine.Find(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var args = method.GetParameters().Length == 1 ? new[] { value } : null;
			return StartCoroutine((IEnumerator)method.Invoke(this, args));
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
		internal bool realtime;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
}
