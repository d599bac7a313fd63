/*
 * Checks the start flow and how settings are kept. Game.Start returns the folder that holds
 * AppData.bytes, and starting again from that folder must find the saved values. Settings
 * round-trip through Save and Load, and missing or unreadable files give null or new defaults.
 * Menu and calculator clicks switch button sprites between "on" and "off" and reach the saved
 * AppData. Tests that point Application.persistentDataPath at a new folder under life-tests keep
 * their files apart.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class StartAndMenuTests
{
	[Fact]
	public void FirstStartSavesNewSettingsThatTheNextStartFinds()
	{
		string folder = Game.Start();
		string file = Path.Combine(folder, "AppData.bytes");
		Assert.True(File.Exists(file));
		// The saved bytes must not contain the plain root name, so the default save is not
		// readable as plain XML text.
		Assert.DoesNotContain("AppData", File.ReadAllText(file));
		Assert.Equal(8000, Game.Data.startLife);

		Game.Data.currentPlayer3Skin = SkinType.Vrains;
		// Restarting from the same folder must see the skin that was changed in memory.
		Game.Start(folder);
		Assert.Equal(SkinType.Vrains, Game.Data.currentPlayer3Skin);
	}

	[Fact]
	public void UnreadableSettingsStartFromNewOnes()
	{
		string folder = Path.Combine(Path.GetTempPath(), "life-tests", System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		// Plain text that cannot be read as settings.
		File.WriteAllText(Path.Combine(folder, "AppData.bytes"), "not settings");

		Game.Start(folder);
		Assert.Equal(8000, Game.Data.startLife);
		// After the fallback start, a readable settings file exists again.
		Assert.NotNull(AppData.LoadData());
	}

	[Fact]
	public void OptionRoundTripsEncryptedAndPlainAndGivesNullForMissingOrUnreadable()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "life-tests", System.Guid.NewGuid().ToString("N"));
		// A fresh folder has no file, so LoadData gives null instead of defaults.
		Assert.Null(AppData.LoadData());

		var data = new AppData { startLife = 1234, numberOfPlayers = PlayerNumber.Three };
		data.lockControllers[2] = true;
		data.Save();
		var loaded = AppData.LoadData();
		Assert.Equal(1234, loaded.startLife);
		Assert.Equal(PlayerNumber.Three, loaded.numberOfPlayers);
		Assert.True(loaded.lockControllers[2]);

		// With both flags false, a save followed by a load round-trips too. The second save must
		// overwrite the first, so 4321 comes back.
		data.Save<AppData>(false, false);
		Option.Load<AppData>(false, false);
		data.startLife = 4321;
		data.Save<AppData>(false, false);
		Assert.Equal(4321, Option.Load<AppData>(false, false).startLife);

		string file = Path.Combine(Application.persistentDataPath, "AppData.bytes");
		// Three arbitrary bytes make LoadData return null rather than throw.
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		Assert.Null(AppData.LoadData());
	}

	[Fact]
	public void OptionLoadsTheBuildDefaultCopiedAsText()
	{
		string folder = Path.Combine(Path.GetTempPath(), "life-tests", System.Guid.NewGuid().ToString("N"));
		// The saved-settings folder is empty, so the only source left is the encrypted build
		// default under dataPath/Resources/XML.
		Application.persistentDataPath = Path.Combine(folder, "saved");
		string old = Application.dataPath;
		Application.dataPath = folder;
		try
		{
			Directory.CreateDirectory(Path.Combine(folder, "Resources", "XML"));
			var xml = "<?xml version=\"1.0\"?><AppData><startLife>2500</startLife></AppData>";
			File.WriteAllBytes(Path.Combine(folder, "Resources", "XML", "AppDataPRO.bytes"), new SimpleAES().Encrypt(xml));

			Assert.Equal(2500, AppData.LoadData().startLife);
		}
		finally
		{
			// Restoring dataPath keeps the other tests on the real path.
			Application.dataPath = old;
		}
	}

	[Fact]
	public void ShortArraysOfLocksAreReplacedAndOfPositionsKept()
	{
		// The two-entry lock array is replaced by four false entries, while the one-entry position
		// array is kept as it is.
		var data = new AppData { _lockControllers = new[] { true, true }, _canvasPositions = new[] { CanvasPosition.Top } };
		Assert.Equal(new bool[4], data.lockControllers);
		Assert.Single(data.CanvasPositions);

		data._canvasPositions = new CanvasPosition[0];
		// An empty position array is replaced by four entries.
		Assert.Equal(4, data.CanvasPositions.Length);
	}

	[Fact]
	public void MenuChoosesPlayersLifeAndSkinsThenPlaySavesAndLoadsTheGame()
	{
		string folder = Game.Start();
		Game.Click("Menu/Players/Two");
		Game.Click("Menu/Life/4000");
		Game.Click("Menu/Skins/Player2");
		Game.Click("Menu/Skins/Vrains");

		Assert.Equal("on", Game.Sprite("Menu/Players/Two"));
		Assert.Equal("off", Game.Sprite("Menu/Players/One"));
		Assert.Equal("on", Game.Sprite("Menu/Life/4000"));
		Assert.Equal("off", Game.Sprite("Menu/Life/8000"));
		Assert.Equal("on", Game.Sprite("Menu/Skins/Player2"));
		Assert.Equal("off", Game.Sprite("Menu/Skins/Player1"));
		// A chosen skin is saved at once for the selected player, and the shared currentSkin stays
		// GX.
		Assert.Equal(SkinType.Vrains, AppData.LoadData().currentPlayer2Skin);
		Assert.Equal(SkinType.GX, Game.Data.currentSkin);

		Game.Click("Menu/Play");
		Assert.NotNull(GameObject.Find("Players/Player1"));
		// Play writes the chosen life and player count before the game loads.
		Assert.Equal(4000, AppData.LoadData().startLife);
		Assert.Equal(PlayerNumber.Two, AppData.LoadData().numberOfPlayers);

		Game.Start(folder);
		Assert.Equal("on", Game.Sprite("Menu/Players/Two"));
		Assert.Equal("on", Game.Sprite("Menu/Life/4000"));
	}

	[Fact]
	public void TypedLifeLightsItsButtonAndIsWhatPlaySaves()
	{
		Game.Start();
		Game.Click("Menu/Life/Typed");
		Game.Wait(0.5f);
		// The digits type 2500 and Plus commits it as the typed life.
		foreach (var key in new[] { "2", "5", "0", "0", "Plus" })
			Game.Click("Calculator/Slider/" + key);

		Assert.Equal("2500", Game.Text("Menu/Life/Typed/Label"));
		Assert.Equal("on", Game.Sprite("Menu/Life/Typed"));
		Assert.Equal("off", Game.Sprite("Menu/Life/8000"));

		Game.Click("Menu/Play");
		Assert.Equal(2500, AppData.LoadData().startLife);
		// Player 1's shown life is the typed value.
		Assert.Equal("2500", Game.Life(1));
	}
}
