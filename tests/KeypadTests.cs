/*
 * Taps the calculator keypad through Game.Click and reads the typed amount from the InputField
 * under the slider. Two tests open the keypad from the menu's Typed life option. The third calls
 * StartTyping directly, with counting callbacks, to see what each key hands back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeypadTests
{
	static string Typed() { return Game.Get<InputField>("Calculator/Slider/Input").text; }

	static void Keys(params string[] keys)
	{
		foreach (var key in keys)
			Game.Click("Calculator/Slider/" + key);
	}

	[Fact]
	public void KeypadTypesAnAmountAndTheToggleClosesIt()
	{
		Game.Start();
		Game.Click("Menu/Life/Typed");
		Game.Wait(0.5f);
		// When the keypad is opened from the menu there is no Plus key to reach.
		Assert.False(Game.Reaches("Calculator/Slider/Plus"));

		Keys("4", "2");
		Assert.Equal("42", Typed());
		// Reaches performs the click, so this taps Toggle. After the wait the slider is gone and
		// lifeStart is still 8000 even though 42 was typed.
		Assert.True(Game.Reaches("Calculator/Slider/Toggle"));
		Game.Wait(0.5f);

		Assert.Null(GameObject.Find("Calculator/Slider"));
		Assert.Equal(8000, Game.Get<MenuController>("Menu").lifeStart);
	}

	[Fact]
	public void DigitsKeepFiveWithoutALeadingZeroAndEditKeysWork()
	{
		Game.Start();
		Game.Click("Menu/Life/Typed");
		Game.Wait(0.5f);
		// Two zeros stay a single "0", because no leading zero is kept.
		Keys("0", "0");
		Assert.Equal("0", Typed());
		// Six digits are typed but only five are kept, so "123456" ends as "12345".
		Keys("1", "2", "3", "4", "5", "6");
		Assert.Equal("12345", Typed());
		Keys("<");
		Assert.Equal("1234", Typed());
		Keys("c");
		Assert.Equal("0", Typed());
		Assert.False(Game.Reaches("Calculator/Slider/Minus"));
		// "7" replaces the lone zero, and "<" on a single digit goes back to "0" rather than an
		// empty field.
		Keys("7", "<");
		Assert.Equal("0", Typed());
	}

	[Fact]
	public void PlusAndMinusHandTheAmountToTheirCallbacksOnce()
	{
		Game.Start();
		var calculator = Singleton<Calculator>.Instance;
		int applied = 0, cancelled = 0, hidden = 0;
		calculator.StartTyping(v => applied += v, v => cancelled += v, () => hidden++);
		Game.Wait(0.5f);

		// Minus passes 9 once to the second callback. The AddDigit calls that follow change no
		// counter, so the amount is handed over only once, and hidden stays 0 throughout.
		Keys("9", "Minus");
		Assert.Equal((0, 9, 0), (applied, cancelled, hidden));
		calculator.AddDigit("5");
		calculator.AddDigit("+");
		Assert.Equal((0, 9, 0), (applied, cancelled, hidden));

		// Without a second callback, the Plus key is labelled "Apply" and passes 8 to the first
		// callback.
		calculator.StartTyping(v => applied += v, null, () => hidden++);
		Game.Wait(0.5f);
		Keys("8");
		Assert.Equal("Apply", Game.Text("Calculator/Slider/Plus/Label"));
		Keys("Plus");
		Assert.Equal((8, 9, 0), (applied, cancelled, hidden));
	}
}
