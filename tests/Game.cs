using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the example does, each test with a settings folder of its own, and taps
/// as its click command does.
/// </summary>
static class Game
{
	public static string Start(string folder = null)
	{
		folder = folder ?? Path.Combine(Path.GetTempPath(), "life-tests", Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = folder;
		Program.Start();
		return folder;
	}

	/// <summary>
	/// The menu's choices, then Play.
	/// </summary>
	public static void Play(string players = "One", string life = "8000")
	{
		Start();
		Click("Menu/Players/" + players);
		Click("Menu/Life/" + life);
		Click("Menu/Play");
	}

	public static void Click(string path) { Assert.True(Reaches(path), path); }
	public static bool Reaches(string path) { return Program.Run("click " + path) == ""; }
	public static void Wait(float seconds) { Program.Wait(seconds); }
	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	public static string Text(string path) { return Get<Text>(path).text; }
	public static string Sprite(string path) { return Get<Image>(path).sprite.name; }
	public static AppData Data { get { return Singleton<AppController>.Instance.appData; } }
	public static LifeController Player(int n) { return Get<LifeController>("Players/Player" + n); }
	public static string Life(int n) { return Player(n).GetComponentInChildren<SkinController>().GetComponentInChildren<Text>().text; }

	public static GameObject[] Roots(string name)
	{
		return SceneManager.GetActiveScene().GetRootGameObjects().Where(go => go.name == name).ToArray();
	}

	/// <summary>
	/// Brings player one's buttons back.
	/// </summary>
	public static void TapLife()
	{
		Click("Players/Player1/LifeArea");
		Wait(0.3f);
	}

	/// <summary>
	/// Opens the Custom group of player one's buttons.
	/// </summary>
	public static void OpenCustom()
	{
		Click("Players/Player1/Buttons/Auxiliar");
		Wait(0.5f);
	}
}
