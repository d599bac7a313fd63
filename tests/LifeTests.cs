/*
 * Plays games by tapping player one's button panel and checks the life shown, the pending total
 * and whether the panel can be reached. Value taps add to a pending total shown at TotalValue.
 * That total reaches the life only after Apply and a wait of about 1.5 s while the number counts.
 * Other tests cover the custom actions, the restore pop-up, locking and the idle fade of the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LifeTests
{
	const string Panel = "Players/Player1/Buttons";

	[Fact]
	public void ValueButtonsAndApplyCountTheLifeForTheShownPlayersOnly()
	{
		Game.Play("Two", "4000");
		Game.Click(Panel + "/Negative/-1000");
		Game.Click(Panel + "/Negative/-500");
		// Two taps add up: -1000 and -500 give -1500 pending.
		Assert.Equal("-1500", Game.Text("Players/Player1/TotalValue/Label"));

		Game.Click(Panel + "/Apply");
		Game.Wait(0.5f);
		// Half a second after Apply the life is still counting toward 4000 - 1500 = 2500.
		Assert.True(Game.Player(1).isUpdating);
		Assert.Equal(2500, Game.Player(1).targetLife);
		Game.Wait(1.5f);

		Assert.Equal("2500", Game.Life(1));
		Assert.Equal("4000", Game.Life(2));
		// 2500 of a 4000 start fills 0.625 of the radial bar, compared to two decimal places.
		Assert.Equal(0.62f, Game.Get<Image>("Players/Player1/GX(Clone)/BarRadial").fillAmount, 2);
		// With two players, the third and fourth player objects are never created.
		Assert.Null(GameObject.Find("Players/Player3"));
		Assert.Null(GameObject.Find("Players/Player4"));
	}

	[Fact]
	public void CancelDropsThePendingChange()
	{
		Game.Play();
		Game.Click(Panel + "/Negative/-500");
		Game.Click(Panel + "/Cancel");
		Game.Wait(1.5f);

		// After Cancel nothing is pending, so the life stays at the 8000 start.
		Assert.Equal(0, Game.Player(1).targetLife);
		Assert.Equal("8000", Game.Life(1));
	}

	[Fact]
	public void LifeStopsAtZeroAndVrainsTurnsRedAtATenth()
	{
		Game.Start();
		Game.Click("Menu/Skins/Vrains");
		Game.Click("Menu/Life/4000");
		Game.Click("Menu/Play");
		foreach (var value in new[] { "-1000", "-1000", "-1000", "-500", "-100" })
			Game.Click(Panel + "/Negative/" + value);
		Game.Click(Panel + "/Apply");
		Game.Wait(1.5f);
		Assert.Equal("400", Game.Life(1));
		Assert.Equal(new Color(1, 0, 0), Game.Get<Text>("Players/Player1/Vrains(Clone)/Life").color);

		// The panel must be brought back by a tap on the life before the next value taps.
		Game.TapLife();
		Game.Click(Panel + "/Negative/-1000");
		Game.Click(Panel + "/Apply");
		Game.Wait(1.5f);
		// Taking 1000 from 400 stops at 0 instead of -600, and the counting has ended.
		Assert.Equal("0", Game.Life(1));
		Assert.False(Game.Player(1).isUpdating);
	}

	[Fact]
	public void CustomActionsHalveDoubleRestoreHelpAndType()
	{
		Game.Play("One", "4000");
		Game.OpenCustom();
		Game.Click(Panel + "/Custom/Divide");
		// Divide sets the pending change to minus half of 4000. Multiply then replaces it with
		// +4000, so applying doubles the life to 8000.
		Assert.Equal(-2000, Game.Player(1).targetLife);
		Game.Click(Panel + "/Custom/Multiply");
		Assert.Equal(4000, Game.Player(1).targetLife);
		Game.Click(Panel + "/Apply");
		Game.Wait(1.5f);
		Assert.Equal("8000", Game.Life(1));

		Game.TapLife();
		// Restore asks first; Button1 in the pop-up accepts, and the life goes back to the 4000
		// start.
		Game.Click(Panel + "/Custom/Restore");
		Game.Wait(0.5f);
		Game.Click("PopUp/Container/Window/Button1");
		Game.Wait(1.5f);
		Assert.Equal("4000", Game.Life(1));

		Game.TapLife();
		Game.Click(Panel + "/Custom/Custom");
		Game.Wait(0.3f);
		Assert.True(Game.Player(1).isTyping);
		Game.Click("Calculator/Slider/3");
		// Typed through Custom, the Plus key reads "+", unlike "Apply" when StartTyping gets no
		// second callback.
		Assert.Equal("+", Game.Text("Calculator/Slider/Plus/Label"));
		Game.Click("Calculator/Slider/Minus");
		// Minus turns the typed 3 into a pending change of -3 and ends typing.
		Assert.Equal(-3, Game.Player(1).targetLife);
		Assert.False(Game.Player(1).isTyping);

		Game.Click(Panel + "/Custom/Help");
		Game.Wait(1);
		Assert.NotNull(GameObject.Find("HelpWindow/Slider/Close"));
	}

	[Fact]
	public void RestoreLeavesTheLifeOnNoAndOnEscape()
	{
		Game.Play("One", "4000");
		Game.Click(Panel + "/Negative/-1000");
		Game.Click(Panel + "/Apply");
		Game.Wait(1.5f);
		Game.TapLife();
		Game.OpenCustom();

		Game.Click(Panel + "/Custom/Restore");
		Game.Wait(0.5f);
		// Escape dismisses the first pop-up and Button2 the second; neither restores, so the 3000
		// left after the -1000 stays.
		Program.Run("key escape");
		Game.Wait(0.5f);
		Game.Click(Panel + "/Custom/Restore");
		Game.Wait(0.5f);
		Game.Click("PopUp/Container/Window/Button2");
		Game.Wait(1.5f);
		Assert.Equal("3000", Game.Life(1));
	}

	[Fact]
	public void PanelFadesWhenIdleComesBackOnATapAndStaysWhileLocked()
	{
		Game.Play();
		// After 4.5 s idle the panel fades to alpha 0, and its buttons can no longer be clicked.
		Game.Wait(4.5f);
		Assert.Equal(0, Game.Get<CanvasGroup>(Panel).alpha);
		Assert.False(Game.Reaches(Panel + "/Negative/-50"));

		Game.TapLife();
		Assert.Equal(1, Game.Get<CanvasGroup>(Panel).alpha);
		Game.Click("Players/Player1/Side/Lock");
		// The lock is saved at once, at index 0 for player one.
		Assert.True(AppData.LoadData().lockControllers[0]);
		Game.Wait(6);
		Assert.Equal(1, Game.Get<CanvasGroup>(Panel).alpha);

		// A lock saved on brings the value buttons up at the next start.
		Game.Start(Application.persistentDataPath);
		// The restart reuses the saved settings folder, so the menu's earlier choices are not
		// repeated.
		Game.Click("Menu/Play");
		Game.Wait(1);
		Game.Click(Panel + "/Negative/-50");
		Assert.Equal("-50", Game.Text("Players/Player1/TotalValue/Label"));

		Game.Click(Panel + "/Cancel");
		Game.Click("Players/Player1/Side/Lock");
		Game.Wait(4.5f);
		// Once unlocked, the panel fades again after 4.5 s idle.
		Assert.Equal(0, Game.Get<CanvasGroup>(Panel).alpha);
	}

	[Fact]
	public void PendingChangeKeepsThePanelUp()
	{
		Game.Play();
		Game.Click(Panel + "/Negative/-50");
		// A pending -50 keeps the panel fully shown past the 4.5 s idle fade.
		Game.Wait(6);
		Assert.Equal(1, Game.Get<CanvasGroup>(Panel).alpha);
		Assert.True(Game.Reaches(Panel + "/Apply"));
	}

	[Fact]
	public void MainAndAuxiliarRotateTheGroupsAndTheirSprites()
	{
		Game.Play();
		// Main swaps the Negative group for Positive. Main's sprite then shows the negative group
		// it leads back to, and Auxiliar shows custom.
		Game.Click(Panel + "/Main");
		Game.Wait(0.5f);
		Assert.True(Game.Reaches(Panel + "/Positive/+50"));
		Assert.False(Game.Reaches(Panel + "/Negative/-50"));
		Assert.Equal("negative", Game.Sprite(Panel + "/Main"));
		Assert.Equal("custom", Game.Sprite(Panel + "/Auxiliar"));

		// Auxiliar opens the Custom group, and its sprite and pressed sprite change to the
		// positive ones.
		Game.Click(Panel + "/Auxiliar");
		Game.Wait(0.5f);
		Assert.True(Game.Reaches(Panel + "/Custom/Divide"));
		Assert.False(Game.Reaches(Panel + "/Positive/+50"));
		Assert.Equal("negative", Game.Sprite(Panel + "/Main"));
		Assert.Equal("positive", Game.Sprite(Panel + "/Auxiliar"));
		Assert.Equal("positive pressed", Game.Get<Button>(Panel + "/Auxiliar").spriteState.pressedSprite.name);
	}
}
