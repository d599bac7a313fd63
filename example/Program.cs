using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity plays in the game: it loads the menu, runs the frames and turns each
/// typed line into a tap, a swipe, a key, a wait or a look at the screen.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 60;

	public static void Main(string[] args)
	{
		if (args.Length > 0)
			Application.persistentDataPath = args[0];

		Start();

		bool prompt = !Console.IsInputRedirected;
		while (true)
		{
			if (prompt)
				Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null)
				break;
			Console.Write(Run(line));
		}
	}

	/// <summary>
	/// Registers the two scenes and loads the menu.
	/// </summary>
	public static void Start()
	{
		Host.RegisterScene(0, Scenes.BuildMenu);
		Host.RegisterScene(1, Scenes.BuildGame);
		SceneManager.LoadScene(0);
		Host.Frame(FrameTime);
	}

	/// <summary>
	/// Runs one command and at least one frame after it; gives what it prints.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";

		string rest = string.Join(" ", words.Skip(1));
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		string output = "";

		switch (words[0])
		{
			case "click" when words.Length > 1:
				output = Tap(rest) ? "" : "The tap on " + rest + " reached nothing.\n";
				Host.Frame(FrameTime);
				break;
			case "swipe" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
				Swipe(new Vector2(numbers[0], numbers[1]), new Vector2(numbers[2], numbers[3]));
				break;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key) && key != KeyCode.None:
				Host.PressKey(key);
				Host.Frame(FrameTime);
				break;
			case "wait" when numbers.Length == 1 && numbers[0] >= 0:
				Wait(numbers[0]);
				break;
			case "screen" when numbers.Length == 2 && numbers[0] > 0 && numbers[1] > 0:
				SetScreen((int)numbers[0], (int)numbers[1]);
				break;
			case "show":
				output = Show(words.Length > 1 ? rest : null);
				Host.Frame(FrameTime);
				break;
			default:
				return "Can't read \"" + line.Trim() + "\": use click PATH, swipe X1 Y1 X2 Y2, key escape, wait SECONDS, screen W H or show [PATH].\n";
		}

		return output;
	}

	/// <summary>
	/// A tap reaches the button only where the event system would: the object active, the button
	/// interactable and no CanvasGroup above it that lets taps through.
	/// </summary>
	public static bool Tap(string path)
	{
		var go = GameObject.Find(path);
		var button = go == null ? null : go.GetComponent<Button>();
		if (button == null || !button.isActiveAndEnabled || !button.interactable)
			return false;

		for (var t = go.transform; t != null; t = t.parent)
		{
			var group = t.GetComponent<CanvasGroup>();
			if (group != null && !group.blocksRaycasts)
				return false;
		}

		button.onClick.Invoke();
		return true;
	}

	/// <summary>
	/// Mouse down at the first point, a few frames of moving, and up at the second.
	/// </summary>
	public static void Swipe(Vector2 from, Vector2 to)
	{
		const int steps = 5;
		Host.Mouse(from, down: true);
		Host.Frame(FrameTime);
		for (int i = 1; i < steps; i++)
		{
			Host.Mouse(Vector2.Lerp(from, to, (float)i / steps));
			Host.Frame(FrameTime);
		}
		Host.Mouse(to, up: true);
		Host.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < frames; i++)
			Host.Frame(FrameTime);
	}

	/// <summary>
	/// The screen's size, which the scenes' root canvases take.
	/// </summary>
	static void SetScreen(int width, int height)
	{
		var old = new Vector2(Screen.width, Screen.height);
		Screen.width = width;
		Screen.height = height;
		foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
			if (root.transform is RectTransform canvas && canvas.sizeDelta == old)
				canvas.sizeDelta = new Vector2(width, height);
		Host.Frame(FrameTime);
	}

	/// <summary>
	/// Every active object below the one at path (all of them without it), with what its components
	/// show.
	/// </summary>
	public static string Show(string path)
	{
		var text = new StringBuilder();
		if (path == null)
		{
			foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
				Show(root.transform, 0, text);
		}
		else
		{
			var go = GameObject.Find(path);
			if (go == null)
				return "Nothing active at " + path + ".\n";
			Show(go.transform, 0, text);
		}
		return text.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder text)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		text.Append(' ', depth * 2).Append(t.name).Append(": ");
		text.AppendLine(string.Join("; ", t.GetComponents<Component>().Select(c => c.ToString())));
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1, text);
	}
}
