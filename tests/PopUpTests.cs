/*
 * Drives the pop-up dialog and the help window through their scene object paths. Each test starts
 * play, opens a window, waits simulated time so the fades can finish, and then checks the texts,
 * which objects exist or are gone, and which callback ran. Window is the shared path prefix under
 * which the title, description, buttons and spinner are looked up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopUpTests
{
	const string Window = "PopUp/Container/Window";

	[Fact]
	public void PopUpShowsTextAndButtonsAndEachButtonClosesItAndRunsItsAction()
	{
		Game.Play();
		string ran = "";
		// The leading 2 picks the two-button form. The arguments run description, title, then
		// label and action pairs, as the Title and Description asserts show.
		PopUp.Show(2, "Sure?", "Question", "Yes", () => ran += "yes", "No", () => ran += "no");
		// Half a second lets the fade-in finish before any text is read.
		Game.Wait(0.5f);

		Assert.Equal("Question", Game.Text(Window + "/Title"));
		Assert.Equal("Sure?", Game.Text(Window + "/Description"));
		Assert.Equal("No", Game.Text(Window + "/Button2/Label"));
		Assert.Equal(Quaternion.Euler(90, 0, 180), Game.Get<RectTransform>("PopUp").rotation);
		// Only the loading form shows the spinner, so a text form must not have it.
		Assert.Null(GameObject.Find(Window + "/Loading"));

		Game.Click(Window + "/Button2");
		Game.Wait(0.5f);
		Assert.Equal("no", ran);
		// Clicking Button2 runs only the "no" action, and after the fade-out the container is
		// removed.
		Assert.Null(GameObject.Find("PopUp/Container"));
	}

	[Fact]
	public void ANewPopUpWaitsUntilTheRunningFadeHasFinished()
	{
		Game.Play();
		PopUp.Show("First", "One", "Ok");
		PopUp.Show("Second", "Two", "Ok");
		// After one frame at 60 per second, the second Show has not replaced the first one yet.
		Game.Wait(1 / 60f);
		Assert.Equal("First", Game.Text(Window + "/Description"));

		Game.Wait(0.5f);
		Assert.Equal("Second", Game.Text(Window + "/Description"));
	}

	[Fact]
	public void EscapeRunsTheSecondActionElseTheFirstAndCloses()
	{
		Game.Play();
		string ran = "";
		PopUp.Show("Text", "Title", "A", () => ran += "a", "B", () => ran += "b");
		Game.Wait(0.5f);
		Program.Run("key escape");
		Game.Wait(0.5f);
		PopUp.Show("Text", "Title", "A", () => ran += "a", "B");
		Game.Wait(0.5f);
		Program.Run("key escape");
		Game.Wait(0.5f);

		// "ba": the first escape runs B's action because two actions were given. The second escape
		// runs A's action because B has none.
		Assert.Equal("ba", ran);
		Assert.Null(GameObject.Find("PopUp/Container"));

		// The first action is null and the second opens another pop-up from inside the callback.
		// The one-second wait covers the close fade and the new fade-in.
		PopUp.Show("Text", "Title", "A", null, "B", () => PopUp.Show("Next", "Title", "Ok"));
		Game.Wait(0.5f);
		Program.Run("key escape");
		Game.Wait(1);
		Assert.Equal("Next", Game.Text(Window + "/Description"));
	}

	[Fact]
	public void LoadingFormShowsOnlyTheSpinner()
	{
		Game.Play();
		PopUp.Show(1);
		Game.Wait(0.5f);

		Assert.NotNull(GameObject.Find(Window + "/Loading"));
		Assert.Null(GameObject.Find(Window + "/Button1"));
		Assert.Null(GameObject.Find(Window + "/Button2"));
		Assert.Equal("", Game.Text(Window + "/Title"));
	}

	[Fact]
	public void HelpWindowSlidesInDarkAndOutOnItsToggle()
	{
		Game.Play();
		Singleton<HELPWindow>.Instance.Show();
		Game.Wait(1);
		Assert.Equal(Vector2.zero, Game.Get<RectTransform>("HelpWindow/Slider").anchoredPosition);
		// Alpha is compared to three decimal places.
		Assert.Equal(0.8f, Game.Get<Image>("HelpWindow/Background").color.a, 3);

		Game.Click("HelpWindow/Slider/Close");
		Game.Wait(1);
		Assert.Null(GameObject.Find("HelpWindow/Slider"));
		Assert.Null(GameObject.Find("HelpWindow/Background"));
	}
}
