// Stand-in for the Unity engine: time, input, screen, application paths, logging, resources,
// scenes and the attributes that src/ puts on its classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Advanced by the host's frames; real time moves with game time.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	/// <summary>
	/// Set by the host through Host.Mouse and Host.PressKey, for one frame.
	/// </summary>
	public static class Input
	{
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Application
	{
		static string persistentPath = Path.Combine(Path.GetTempPath(), "UnityEngine-standin");

		/// <summary>
		/// Set by the host; the folder is made when it is used.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(persistentPath);
				return persistentPath;
			}
			set { persistentPath = value; }
		}

		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static bool isEditor { get { return false; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		/// <summary>
		/// The file under dataPath/Resources whose path without extension is the given one, else null.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset))
				return null;
			string folder = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
			if (!Directory.Exists(folder))
				return null;
			foreach (var file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
					return (T)(Object)new TextAsset(File.ReadAllText(file));
			return null;
		}
	}

	/// <summary>
	/// No projection: a renderer is not rebuilt, so screen points are world points.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>
		/// The scene's objects without a parent, prefabs left out.
		/// </summary>
		public GameObject[] GetRootGameObjects()
		{
			return Engine.objects.Where(go => go.transform.parent == null && !go.isPrefab).ToArray();
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }

		/// <summary>
		/// At the start of the next frame, every object is destroyed and the builder that the host
		/// registered for this index runs.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			if (!Engine.scenes.ContainsKey(sceneBuildIndex))
				throw new ArgumentException("Scene with build index " + sceneBuildIndex + " is not registered.");
			Engine.pendingScene = sceneBuildIndex;
		}
	}
}
