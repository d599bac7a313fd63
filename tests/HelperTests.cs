/*
 * Each test checks one helper: a two-key map, the layout timer, the deploy profile lookup, the
 * calculator copy and the pop-up replace call. The last three start the program first, through
 * Game.Start or Game.Play, so each gets its own settings folder.
 */
using ElveNia.Deploy;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void MultiKeyIndexerAddsAnEmptyInnerMapButContainsKeyNever()
	{
		var map = new MultiKeyDictionary<string, int, string>();
		Assert.False(map.ContainsKey("a", 1));
		Assert.False(map.ContainsKey("a"));

		// Indexing a missing first key makes an empty inner map, so this assignment works. Reading
		// "b" below has the same effect, which is why ContainsKey("b") turns true while "a" was
		// false before any indexing.
		map["a"][1] = "one";
		Assert.True(map.ContainsKey("a", 1));
		Assert.False(map.ContainsKey("a", 2));
		Assert.Empty(map["b"]);
		Assert.True(map.ContainsKey("b"));
	}

	[Fact]
	public void LayoutTimeAddsASecond()
	{
		var time = new MultiplayerLayoutTime { time = 4 };
		time.AddSecond();
		Assert.Equal(5, time.time);
	}

	[Fact]
	public void DeployProfilesAreFoundByPartOfTheirName()
	{
		Game.Start();
		// The profile list is expected to be empty right after start; the test then adds the only
		// profile.
		Assert.Empty(DeploySettings.deploySettings);
		DeploySettings.deploySettings.Add(new Deploy { name = "develop" });
		DeploySettings.CurrentSettings = DeploySettings.deploySettings[0];

		// "dev" is part of "develop", so the search by part of a name finds it, while "release"
		// matches nothing.
		Assert.True(DeploySettings.HasProfile("dev"));
		Assert.False(DeploySettings.HasProfile("release"));
		Assert.Equal("develop", DeploySettings.CurrentSettings.name);
	}

	[Fact]
	public void CalculatorCreateInstanceCopiesThePrefab()
	{
		Game.Start();
		var scene = Singleton<Calculator>.Instance;
		var copy = scene.CreateInstance();
		Assert.NotSame(scene, copy);
		Assert.True(copy.gameObject.activeInHierarchy);
		// Making a copy leaves the singleton pointing at the scene's own calculator.
		Assert.Same(scene, Singleton<Calculator>.Instance);

		copy.StartTyping(v => { });
		Game.Wait(0.5f);
		Assert.True(copy.Slider.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PopUpCloseWithArgumentsReplacesTheShownOne()
	{
		Game.Play();
		PopUp.Show("First", "One", "Ok");
		Game.Wait(0.5f);
		// Closing with new arguments shows the second text in the same window once the wait lets
		// it settle.
		PopUp.Close(1, "Second", "Two", "Ok");
		Game.Wait(1);

		Assert.Equal("Second", Game.Text("PopUp/Container/Window/Description"));
	}
}
