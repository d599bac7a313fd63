// Stand-in for the Unity engine: the frame loop, messages, coroutines, copies and scene loading,
// with the few calls (Host) that a host program needs to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What a host program calls: it registers the scene builders, feeds the input and runs the
	/// frames.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// The builder creates the scene's objects; their Awake runs once it returns.
		/// </summary>
		public static void RegisterScene(int index, Action build) { Engine.scenes[index] = build; }

		public static void Frame(float seconds) { Engine.Frame(seconds); }

		/// <summary>
		/// Takes an object out of the scene, as a prefab asset that only Instantiate brings in.
		/// </summary>
		public static void MakePrefab(GameObject prefab)
		{
			prefab.isPrefab = true;
			Engine.Deactivated(prefab);
		}

		/// <summary>
		/// The mouse at a screen point, pressed or released in the next frame.
		/// </summary>
		public static void Mouse(Vector3 position, bool down = false, bool up = false)
		{
			Input.mousePosition = position;
			Input.mouseDown = down;
			Input.mouseUp = up;
		}

		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
	}

	static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float next;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool loading;
		internal static int? pendingScene;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found))
				return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>
		/// Calls the method if the behaviour has it, logging what it throws, as the engine does.
		/// </summary>
		internal static bool Send(MonoBehaviour behaviour, string name, object value)
		{
			var method = Find(behaviour.GetType(), name);
			if (method == null)
				return false;
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		/// <summary>
		/// The behaviours of this object and of its active descendants.
		/// </summary>
		static IEnumerable<Behaviour> Behaviours(GameObject go)
		{
			var all = new List<Behaviour>(go.components.OfType<Behaviour>());
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					all.AddRange(Behaviours(child.gameObject));
			return all;
		}

		internal static void Awaken(GameObject go)
		{
			if (loading || !go.activeInHierarchy)
				return;
			foreach (var behaviour in Behaviours(go))
				Awaken(behaviour);
		}

		internal static void Awaken(Behaviour behaviour)
		{
			if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy || !(behaviour is MonoBehaviour mono))
				return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(mono, "Awake", null);
			}
			if (behaviour.enabled)
				Send(mono, "OnEnable", null);
		}

		/// <summary>
		/// Coroutines end with their object's activity.
		/// </summary>
		internal static void Deactivated(GameObject go)
		{
			var all = new HashSet<Behaviour>(Behaviours(go));
			foreach (var c in coroutines.Where(c => all.Contains(c.owner)))
				c.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, owner)))
				c.done = true;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			c.frame = Time.frameCount;
			c.realtime = false;
			c.resumeAt = 0;
			// Any other yielded value, a Coroutine included, resumes on the next frame, whereas
			// Unity waits for a yielded Coroutine to finish.
			if (c.routine.Current is WaitForSeconds wait)
				c.resumeAt = Time.time + wait.seconds;
			else if (c.routine.Current is WaitForSecondsRealtime realtimeWait)
			{
				c.realtime = true;
				c.resumeAt = Time.realtimeSinceStartup + realtimeWait.seconds;
			}
		}

		internal static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			// FixedUpdate runs exactly once per frame here, with fixedTime equal to time. Unity
			// instead runs it zero or more times per frame on its fixed timestep.
			Time.fixedTime = Time.time;
			// Real time advances only by the seconds passed to Frame, not by the wall clock as in
			// Unity, so WaitForSecondsRealtime waits on the same clock as WaitForSeconds.
			Time.realtimeSinceStartup += seconds;
			Time.frameCount++;

			if (pendingScene.HasValue)
				LoadNow();

			var behaviours = objects.Where(go => go.transform.parent == null).SelectMany(Behaviours).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours)
			{
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			foreach (var message in new[] { "FixedUpdate", "Update" })
				foreach (var b in behaviours)
					if (b.started && b.isActiveAndEnabled && !b.destroyed)
						Send(b, message, null);

			foreach (var c in coroutines.ToArray())
			{
				if (c.done || c.frame >= Time.frameCount)
					continue;
				if (c.resumeAt > (c.realtime ? Time.realtimeSinceStartup : Time.time))
					continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (var invoke in invokes.ToArray())
			{
				if (invoke.owner.gameObject.activeInHierarchy && Time.time >= invoke.next)
				{
					invoke.next += invoke.rate;
					Send(invoke.owner, invoke.method, null);
				}
			}

			foreach (var obj in destroyQueue.ToArray())
				DestroyNow(obj);
			destroyQueue.Clear();

			Input.mouseDown = false;
			Input.mouseUp = false;
			Input.keysDown.Clear();
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent here, unlike Unity, which calls OnDestroy on
		/// behaviours that were awoken.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				Deactivated(go);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				foreach (var c in go.components)
					c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, component));
			}
			obj.destroyed = true;
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		/// <summary>
		/// Destroys every object and runs the builder of that scene.
		/// </summary>
		static void LoadNow()
		{
			int index = pendingScene.Value;
			pendingScene = null;
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			destroyQueue.Clear();
			loading = true;
			try
			{
				scenes[index]();
			}
			finally
			{
				loading = false;
			}
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null)
					Awaken(go);
		}

		/// <summary>
		/// Copies the whole tree with its components' serialized fields; references into the copied
		/// tree point at the copies, as the engine's Instantiate does.
		/// </summary>
		internal static (GameObject, Dictionary<Object, Object>) Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = CopyTree(original, map);
				copy.name = original.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from)
						CopyFields(from, (Component)pair.Value, map);
				copy.transform.SetParent(parent, false);
			}
			finally
			{
				loading = wasLoading;
			}
			Awaken(copy);
			return (copy, map);
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name);
			if (original.transform is RectTransform)
				copy.AddComponent<RectTransform>();
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var child in original.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			copy.SetActive(original.activeSelf);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out var copy) ? copy : o;
				case Array array:
					var newArray = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++)
						newArray.SetValue(Remap(array.GetValue(i), map), i);
					return newArray;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list)
						newList.Add(Remap(item, map));
					return newList;
				case Events.UnityEvent unityEvent:
					// Listeners added at run time are not copied.
					return Activator.CreateInstance(unityEvent.GetType());
				// Other reference values, such as instances of plain serializable classes, end up
				// shared between the original and the copy, whereas Unity's Instantiate gives the
				// copy its own deep copy.
				default:
					return value;
			}
		}
	}
}
