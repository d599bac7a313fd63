/*
 * Drives the coin and dice throw overlays of player one's custom buttons in a two-player game.
 * Open starts play, opens the custom panel, presses the given button and waits for the overlay to
 * appear. Bodies gathers the Rigidbody of every scene root with a given clone name, so the tests
 * can compare velocities across tosses, swipes and waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThrowTests
{
	static Rigidbody[] Bodies(string name) { return Game.Roots(name).Select(go => go.GetComponent<Rigidbody>()).ToArray(); }

	static void Open(string button)
	{
		Game.Play("Two");
		Game.OpenCustom();
		Game.Click("Players/Player1/Buttons/Custom/" + button);
		Game.Wait(1);
	}

	[Fact]
	public void CoinButtonShowsACoinThatTossesUpAndCancelPutsItAway()
	{
		Open("Coin");
		Assert.Equal(ControllerStatus.On, CoinController.ControllerStatus);
		Assert.True(Game.Roots("Coin(Clone)").Single().GetComponent<Renderer>().enabled);
		Assert.Equal(1, Game.Get<Image>("ReStuf/Overlay/MultiOut").color.a);

		Game.Click("ReStuf/Overlay/Toss");
		var coin = Bodies("Coin(Clone)").Single();
		// A toss gives an upward speed within this range, and the angular velocity must be
		// non-zero.
		Assert.InRange(coin.velocity.y, 4.9f, 10.1f);
		Assert.NotEqual(Vector3.zero, coin.angularVelocity);

		Game.Click("ReStuf/Overlay/Cancel");
		Game.Wait(1);
		Assert.Equal(ControllerStatus.Off, CoinController.ControllerStatus);
		Assert.Empty(Game.Roots("Coin(Clone)"));
		Assert.Null(GameObject.Find("ReStuf/Overlay"));

		var prefab = Game.Get<CoinController>("CoinController").objectPrefab;
		var fresh = Object.Instantiate(prefab);
		fresh.SetScale(Vector3.one * 2);
		// Doubling the scale of a fresh copy is expected to give a mass of 0.5.
		Assert.Equal(0.5f, fresh.GetComponent<Rigidbody>().mass);
		Object.Instantiate(prefab).SetColor(Color.white);
	}

	[Fact]
	public void CoinsAreCappedAtFiveOneStaysAndAddAndTossWait()
	{
		Open("Coin");
		// Two quick adds both count, bringing the total to two. Further adds, spaced 1.5 seconds
		// apart, stop at five coins.
		Game.Click("ReStuf/Overlay/AddCoin");
		Game.Click("ReStuf/Overlay/AddCoin");
		Assert.Equal(2, Game.Roots("Coin(Clone)").Length);
		for (int i = 0; i < 5; i++)
		{
			Game.Wait(1.5f);
			Game.Click("ReStuf/Overlay/AddCoin");
		}
		Assert.Equal(5, Game.Roots("Coin(Clone)").Length);

		Game.Click("ReStuf/Overlay/Toss");
		var first = Bodies("Coin(Clone)").Select(b => b.velocity).ToArray();
		// A second toss straight away leaves the velocities unchanged. Only after the 1.5-second
		// wait does a toss give new ones.
		Game.Click("ReStuf/Overlay/Toss");
		Assert.Equal(first, Bodies("Coin(Clone)").Select(b => b.velocity));
		Game.Wait(1.5f);
		Game.Click("ReStuf/Overlay/Toss");
		Assert.NotEqual(first, Bodies("Coin(Clone)").Select(b => b.velocity));

		// Six removes leave one coin, because the last coin is never removed.
		for (int i = 0; i < 6; i++)
			Game.Click("ReStuf/Overlay/RemoveCoin");
		Game.Wait(1);
		Assert.Single(Game.Roots("Coin(Clone)"));
	}

	[Fact]
	public void SwipeRollsEveryDieAlongItAndCancelPutsThemAway()
	{
		Open("Dice");
		Game.Wait(1.5f);
		Game.Click("ReStuf/Overlay/AddDice");
		// A zero-length swipe leaves every die at rest.
		Program.Run("swipe 100 100 100 100");
		Assert.All(Bodies("Dice(Clone)"), b => Assert.Equal(Vector3.zero, b.velocity));

		Program.Run("swipe 100 100 400 500");
		var line = Game.Get<LineRenderer>("DiceController");
		// The line ends at the swipe's end point, with z set to 26.
		Assert.Equal(new Vector3(400, 500, 26), line.GetPosition(1));
		var dice = Bodies("Dice(Clone)");
		// One die from Open plus one from AddDice.
		Assert.Equal(2, dice.Length);
		// A swipe from (100,100) to (400,500) has length 500 and unit direction (0.6,0.8), which
		// maps to x and z. Multiplying by 20 and dividing by 1280 gives each die (4.6875, 0,
		// 6.25).
		Assert.All(dice, b => Assert.Equal(new Vector3(0.6f, 0, 0.8f) * 20 * 500 / 1280, b.velocity));

		Game.Click("ReStuf/Overlay/Cancel");
		Game.Wait(1);
		Assert.Equal(ControllerStatus.Off, DiceController.ControllerStatus);
		Assert.False(line.enabled);
		Assert.Empty(Game.Roots("Dice(Clone)"));
	}
}
