/*
 * Builds the menu (scene 0) and the game (scene 1) that Program registers. Ui makes every UI
 * object as a sized RectTransform with its components, and Label, MakeButton and Key build on it.
 * Project components are wired by setting their public fields. Skins, throwables and a second
 * keypad become prefabs through Host.MakePrefab.
 */
using System;
using ElveNia.Deploy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built from the project's classes with the values the Inspector would hold:
/// 0 the menu, 1 the game. Sprites are blank placeholders named for what they show.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These are read when a builder runs. Program.SetScreen later resizes only root objects whose
	/// size still equals the old screen, so a 600 by 100 root such as Title keeps its size.
	/// </summary>
	static float Width { get { return Screen.width; } }
	static float Height { get { return Screen.height; } }

	public static void BuildMenu()
	{
		// This object comes first in the menu, and MenuController reads AppData through
		// Singleton<AppController>. BuildGame makes no AppController of its own.
		new GameObject("AppController", typeof(AppController), typeof(DeploySettings));

		var canvas = Ui("Menu", null, Width, Height);
		var menu = canvas.AddComponent<MenuController>();
		Sprite on = Blank("on"), off = Blank("off");

		var players = Ui("Players", canvas.transform, Width, 200);
		// Each iteration captures its own number. The button made for Two calls
		// SetPlayerNumber(Two), is labelled 2, and has the path Menu/Players/Two.
		foreach (PlayerNumber number in Enum.GetValues<PlayerNumber>())
		{
			var choice = MakeButton(number.ToString(), players.transform, ((int)number + 1).ToString(), () => menu.SetPlayerNumber(number), off).gameObject.AddComponent<NumerOfPlayersButton>();
			choice.on = on;
			choice.off = off;
			choice.number = number;
		}

		var life = Ui("Life", canvas.transform, Width, 200);
		foreach (int value in new[] { 4000, 8000 })
		{
			var preset = MakeButton(value.ToString(), life.transform, value.ToString(), () => menu.SetLifeStart(value), off).gameObject.AddComponent<NumberOfLifeButton>();
			preset.on = on;
			preset.off = off;
			preset.number = value;
		}
		// Its label is an empty string, not null, so MakeButton gives it a Text child. That Text
		// becomes both the button's inputField and menu.typedLife, where TypeLifeStart writes the
		// typed number.
		var typed = MakeButton("Typed", life.transform, "", menu.TypeLifeStart, off).gameObject.AddComponent<NumberOfLifeButton>();
		typed.on = on;
		typed.off = off;
		typed.inputField = menu.typedLife = typed.GetComponentInChildren<Text>();

		var skins = Ui("Skins", canvas.transform, Width, 400);
		foreach (PlayerNumber number in Enum.GetValues<PlayerNumber>())
		{
			// Tabs have no click action here and are named Player1 to Player4. Each gets a 20 by
			// 20 Asterisk image child.
			var tab = MakeButton("Player" + ((int)number + 1), skins.transform, "Player " + ((int)number + 1), null, off).gameObject.AddComponent<SkinTab>();
			tab.on = on;
			tab.off = off;
			tab.number = number;
			tab.asterisk = Ui("Asterisk", tab.transform, 20, 20).AddComponent<Image>();
		}
		// There is one button per SkinType, showing a sprite named after it. SetSkin applies the
		// pick to MenuController's current player.
		foreach (SkinType skin in Enum.GetValues<SkinType>())
			MakeButton(skin.ToString(), skins.transform, skin.ToString(), () => menu.SetSkin(skin), Blank(skin.ToString()));

		MakeButton("Play", canvas.transform, "Play", menu.Play);

		// The menu needs its own keypad, since TypeLifeStart reaches it through
		// Singleton<Calculator>.
		BuildCalculator();
	}

	public static void BuildGame()
	{
		new GameObject("Main Camera", typeof(Camera));
		Ui("FPS", null, 200, 50, typeof(FPSCounter));
		var title = Ui("Title", null, 600, 100).AddComponent<Text>();
		title.text = "Life Points";
		title.gameObject.AddComponent<Gradient>();
		// The Menu button loads scene 0 and also carries the GlobalController component.
		MakeButton("Menu", null, "Menu", () => GlobalController.LoadLevel(0)).gameObject.AddComponent<GlobalController>();

		// The full-screen grid fills along the vertical axis first, with 10 units between rows.
		var grid = Ui("Players", null, Width, Height, typeof(FilledGridLayout));
		var layout = grid.GetComponent<GridLayoutGroup>();
		layout.spacing = new Vector2(0, 10);
		layout.startAxis = GridLayoutGroup.Axis.Vertical;

		// The skins are built once and shared by all players, in the order GX then Vrains, because
		// LifeController picks skins[(int)SkinType].
		var skins = new[] { BuildGXSkin(), BuildVrainsSkin() };
		// All four players are built, and LifeController.Start deactivates those above
		// AppData.numberOfPlayers. With Two chosen, Three and Four go inactive.
		foreach (PlayerNumber number in Enum.GetValues<PlayerNumber>())
			BuildPlayer(grid.transform, number, skins);

		BuildCalculator();
		BuildPopUp();
		BuildHelp();
		BuildThrowables();
	}

	static void BuildPlayer(Transform grid, PlayerNumber number, GameObject[] skins)
	{
		var player = Ui("Player" + ((int)number + 1), grid, Width, Height / 2);
		var life = player.AddComponent<LifeController>();
		life.playerNumber = number;
		life.skins = skins;
		var rotator = player.AddComponent<CanvasRotator4Player>();
		rotator.rotationDegree = 90;
		rotator.rotationSpeed = 2;

		var area = Ui("LifeArea", player.transform, 600, 600, typeof(AutomaticAspectRatioCalculator), typeof(Image), typeof(Button));
		var size = area.GetComponent<PercentageSizeAdjuster>();
		size.percentageX = 80;
		size.percentageY = 80;

		var total = Ui("TotalValue", player.transform, 300, 120).AddComponent<TotalValueArea>();
		total.valueText = Label(total.transform, "");

		// Side's CanvasGroup is the element that Buttons gets. Program.Tap rejects taps below any
		// CanvasGroup that stops blocking raycasts, so Lock and Rotate follow it.
		var side = Ui("Side", player.transform, 200, 400, typeof(CanvasGroup));
		MakeButton("Lock", side.transform, "Lock", life.ToggleLock);
		rotator.button = MakeButton("Rotate", side.transform, "Rotate", null);

		// Every value, Apply, Cancel, Main and Auxiliar button sits under this CanvasGroup.
		var panel = Ui("Buttons", player.transform, Width, 300, typeof(CanvasGroup));
		var buttons = panel.AddComponent<Buttons>();
		// Tapping the life area runs Buttons.EnableUI, so this listener can only be added once the
		// Buttons component exists.
		area.GetComponent<Button>().onClick.AddListener(buttons.EnableUI);
		buttons.playerNumber = number;
		buttons.timeToDisable = 4;
		// These sprites are indexed by ButtonSignal: Negative 0, Positive 1, Custom 2. Main starts
		// with the positive sprite and Auxiliar with the custom one.
		buttons.ButtonSprites = new[] { Blank("negative"), Blank("positive"), Blank("custom") };
		buttons.ButtonSpritesPressed = new[] { Blank("negative pressed"), Blank("positive pressed"), Blank("custom pressed") };
		buttons.changeWarning = Label(panel.transform, "");
		buttons.applyButton = MakeButton("Apply", panel.transform, "Apply", null);
		buttons.cancelButton = MakeButton("Cancel", panel.transform, "Cancel", null);
		// A null label gives these two buttons no Text child.
		buttons.mainButton = MakeButton("Main", panel.transform, null, null, buttons.ButtonSprites[1]);
		buttons.auxiliarButton = MakeButton("Auxiliar", panel.transform, null, null, buttons.ButtonSprites[2]);
		buttons.elements = new[] { side.GetComponent<CanvasGroup>() };

		var negative = Group("Negative", panel.transform);
		var positive = Group("Positive", panel.transform);
		// This makes -1000 to -50 and +1000 to +50, each named by its text, for example
		// Players/Player1/Buttons/Negative/-500. LifeButtons adds its signed value to the
		// LifeController above it.
		foreach (int value in new[] { 1000, 500, 100, 50 })
		{
			MakeButton("-" + value, negative.transform, "-" + value, null).gameObject.AddComponent<LifeButtons>().value = -value;
			MakeButton("+" + value, positive.transform, "+" + value, null).gameObject.AddComponent<LifeButtons>().value = value;
		}

		var custom = Group("Custom", panel.transform);
		// There is one CustomButtons per CustomButtonType, then Coin and Dice, whose Click is
		// wired to the button here.
		foreach (CustomButtonType type in Enum.GetValues<CustomButtonType>())
			MakeButton(type.ToString(), custom.transform, type.ToString(), null).gameObject.AddComponent<CustomButtons>().type = type;
		var coin = MakeButton("Coin", custom.transform, "Coin", null).gameObject.AddComponent<CoinButton>();
		coin.GetComponent<Button>().onClick.AddListener(coin.Click);
		var dice = MakeButton("Dice", custom.transform, "Dice", null).gameObject.AddComponent<DiceButton>();
		dice.GetComponent<Button>().onClick.AddListener(dice.Click);

		// The order matches ButtonSignal, so ButtonContainers[(int)ButtonSignal.Custom] is the
		// custom group.
		buttons.ButtonContainers = new[] { negative, positive, custom };
	}

	static ValueButtonsGroup Group(string name, Transform panel)
	{
		var group = Ui(name, panel, Width, 150, typeof(CanvasGroup), typeof(Animation)).AddComponent<ValueButtonsGroup>();
		group.unfoldSpeed = 5;
		return group;
	}

	static GameObject BuildGXSkin()
	{
		// The skin is made a prefab at the end, and LifeController instantiates it under each
		// player whose skin is GX.
		var skin = Ui("GX", null, Width, Height / 2, typeof(SkinController));
		Label(skin.transform, "", "Life");
		foreach (LifeBarType type in Enum.GetValues<LifeBarType>())
			Ui("Bar" + type, skin.transform, 100, 400, typeof(Image), typeof(BarraVidaGX)).GetComponent<BarraVidaGX>().lifeBarType = type;
		var bars = Ui("Bars", skin.transform, 300, 20, typeof(PercentageSizeAdjuster), typeof(Image), typeof(BarrasGX));
		bars.GetComponent<BarrasGX>().toScale = (RectTransform)bars.transform;
		var hue = Ui("Hue", skin.transform, 200, 200, typeof(Image), typeof(GXHueShifter));
		hue.GetComponent<Image>().color = new Color(1, 0.3f, 0.3f);
		hue.GetComponent<GXHueShifter>().speed = 0.1f;
		Host.MakePrefab(skin);
		return skin;
	}

	static GameObject BuildVrainsSkin()
	{
		var skin = Ui("Vrains", null, Width, Height / 2, typeof(SkinController), typeof(VrainsStuff));
		skin.GetComponent<VrainsStuff>().redColor = new Color(1, 0, 0);
		Label(skin.transform, "", "Life");
		var dots = Ui("Dots", skin.transform, 200, 40, typeof(Image));
		for (int i = 1; i <= 5; i++)
			Ui("Dot" + i, dots.transform, 20, 20, typeof(Image));
		dots.AddComponent<bolinhasScript>();
		// Rainbow is not a UI object but a plain Transform. It is parented with worldPositionStays
		// false, so its local values are kept.
		var rainbow = new GameObject("Rainbow", typeof(Renderer), typeof(Rainbow));
		rainbow.transform.SetParent(skin.transform, false);
		// The shared material is named Rainbow. Reading Renderer.material later gives this
		// renderer its own copy.
		rainbow.GetComponent<Renderer>().sharedMaterial = new Material("Rainbow");
		rainbow.GetComponent<Rainbow>().speed = 0.5f;
		Host.MakePrefab(skin);
		return skin;
	}

	/// <summary>
	/// The keypad; its Slider and background are put away by the keypad itself while it is closed.
	/// </summary>
	static Calculator BuildCalculator(bool prefab = false)
	{
		// Called with prefab false, this builds the scene keypad and then calls itself once with
		// true. That second keypad becomes calculator.prefab. The inner call never recurses, so
		// each scene builds exactly two keypads.
		var root = Ui("Calculator", null, Width, Height, typeof(CanvasGroup));
		var calculator = root.AddComponent<Calculator>();
		calculator.blackBackground = Ui("Background", root.transform, Width, Height).AddComponent<Image>();
		calculator.Slider = (RectTransform)Ui("Slider", root.transform, 1000, 1200).transform;
		calculator.Slider.anchoredPosition = new Vector2(0, 1200);
		calculator.input = Ui("Input", calculator.Slider, 800, 150).AddComponent<InputField>();
		// Twelve keys are named and labelled 1 to 0, c and <, and each sends its own character
		// through CalculatorButtons.Send.
		foreach (char key in "1234567890c<")
			Key(key.ToString(), key.ToString(), calculator.Slider);
		calculator.Plus = Key("Plus", "+", calculator.Slider);
		calculator.Minus = Key("Minus", "-", calculator.Slider);
		calculator.ToggleButton = MakeButton("Toggle", calculator.Slider, "Close", null);
		calculator.showAlphaSpeed = 4;
		calculator.showSpeed = 6000;

		if (prefab)
			Host.MakePrefab(root);
		else
			calculator.prefab = BuildCalculator(true).gameObject;
		return calculator;
	}

	/// <summary>
	/// CalculatorButtons is added before the listener, so the lambda holds that component. The
	/// button is returned for Plus and Minus.
	/// </summary>
	static Button Key(string name, string key, Transform slider)
	{
		var button = MakeButton(name, slider, key, null);
		var send = button.gameObject.AddComponent<CalculatorButtons>();
		button.onClick.AddListener(() => send.Send(key));
		return button;
	}

	static void BuildPopUp()
	{
		var root = Ui("PopUp", null, Width, Height);
		var popUp = root.AddComponent<PopUp>();
		popUp.fadeInSpeed = 8;
		var container = popUp.container = Ui("Container", root.transform, Width, Height).AddComponent<PopUpContainer>();
		container.bg = container.gameObject.AddComponent<Image>();
		// The backdrop starts fully transparent.
		container.bg.color = Color.clear;
		var window = Ui("Window", container.transform, 800, 500);
		container.mainContainer = window.AddComponent<Animation>();
		container.title = Label(window.transform, "", "Title");
		container.description = Label(window.transform, "", "Description");
		container.button1 = MakeButton("Button1", window.transform, "", null);
		container.button2 = MakeButton("Button2", window.transform, "", null);
		container.loadingIcon = Ui("Loading", window.transform, 100, 100).AddComponent<Image>();
		container.loadingIcon.sprite = Blank("spinner");
	}

	static void BuildHelp()
	{
		// This has the same shape as the keypad: a background, a Slider started 1600 up at its own
		// height, a Close toggle and the same speeds.
		var help = Ui("HelpWindow", null, Width, Height).AddComponent<HELPWindow>();
		help.blackBackground = Ui("Background", help.transform, Width, Height).AddComponent<Image>();
		help.Slider = (RectTransform)Ui("Slider", help.transform, 1000, 1600).transform;
		help.Slider.anchoredPosition = new Vector2(0, 1600);
		Label(help.Slider, "Tap the life to show the buttons. Pick a value, then Apply or Cancel.");
		help.ToggleButton = MakeButton("Close", help.Slider, "Close", null);
		help.showAlphaSpeed = 4;
		help.showSpeed = 6000;
	}

	/// <summary>
	/// The overlay with its buttons, and the coin and dice controllers with their prefabs.
	/// </summary>
	static void BuildThrowables()
	{
		// ReStuf's container is a full-screen black overlay at 0.6 alpha. It holds the result
		// images, Cancel, Toss and the add and remove buttons.
		var reStuf = Ui("ReStuf", null, Width, Height).AddComponent<ReStuf>();
		var overlay = Ui("Overlay", reStuf.transform, Width, Height);
		reStuf.container = overlay.AddComponent<Image>();
		reStuf.container.color = new Color(0, 0, 0, 0.6f);
		reStuf.singleOut = Ui("SingleOut", overlay.transform, 200, 100).AddComponent<Image>();
		reStuf.multiOut = Ui("MultiOut", overlay.transform, 200, 100).AddComponent<Image>();
		MakeButton("Cancel", overlay.transform, "Cancel", reStuf.Cancel);

		// The controllers are root objects, and only their buttons go on the overlay, as AddCoin,
		// RemoveCoin, AddDice and RemoveDice.
		var coins = Throwables<CoinController, Coin>("CoinController", overlay.transform);
		coins.startTorqueLandscape = coins.startTorquePortrait = new Vector3(30, 10, 30);
		coins.startSpeedLandscape = coins.startSpeedPortrait = new Vector3(0, 500, 0);
		MakeButton("Toss", overlay.transform, "Toss", coins.DoToss);

		var dice = Throwables<DiceController, Dice>("DiceController", overlay.transform);
		dice.gameObject.AddComponent<LineRenderer>().enabled = false;
		dice.startTorqueLandscape = dice.startTorquePortrait = new Vector3(15, 10, 5);
		dice.startSpeedLandscape = dice.startSpeedPortrait = new Vector3(20, 10, 0);
	}

	static T Throwables<T, TObject>(string name, Transform overlay) where T : ObjectController where TObject : ThrowableObject
	{
		var controller = new GameObject(name).AddComponent<T>();
		controller.transform.position = new Vector3(0, 2, 0);
		controller.colors = new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
		controller.CollidersContainerL = new GameObject("CollidersLandscape");
		// SetParent keeps the world position here. The containers are made at the origin under a
		// parent at (0, 2, 0), so they end at local (0, -2, 0).
		controller.CollidersContainerL.transform.SetParent(controller.transform);
		controller.CollidersContainerP = new GameObject("CollidersPortrait");
		controller.CollidersContainerP.transform.SetParent(controller.transform);
		controller.AddObjectButton = MakeButton("Add" + typeof(TObject).Name, overlay, "+", null);
		controller.RemoveObjectButton = MakeButton("Remove" + typeof(TObject).Name, overlay, "-", null);

		// The prefab carries a Rigidbody, a Renderer with the Dissolve material, and the TObject.
		// The controller keeps its TObject component.
		var prefab = new GameObject(typeof(TObject).Name, typeof(Rigidbody), typeof(Renderer), typeof(TObject));
		prefab.GetComponent<Renderer>().sharedMaterial = new Material("Dissolve");
		Host.MakePrefab(prefab);
		controller.objectPrefab = prefab.GetComponent<TObject>();
		return controller;
	}

	static GameObject Ui(string name, Transform parent, float width, float height, params Type[] components)
	{
		// Every UI object gets a RectTransform. A null parent makes a root, and false keeps the
		// local values unchanged.
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		foreach (var type in components)
			go.AddComponent(type);
		return go;
	}

	static Text Label(Transform parent, string text, string name = "Label")
	{
		var label = Ui(name, parent, 200, 80).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button with an image and, unless label is null, a Text child; onClick is what the scene
	/// calls.
	/// </summary>
	static Button MakeButton(string name, Transform parent, string label, UnityAction onClick, Sprite sprite = null)
	{
		var go = Ui(name, parent, 200, 100);
		go.AddComponent<Image>().sprite = sprite ?? Blank("button");
		var button = go.AddComponent<Button>();
		// Only null skips the Text child; an empty string still makes one.
		if (label != null)
			Label(go.transform, label);
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	static Sprite Blank(string name)
	{
		// Each call makes a new Sprite, so on and off in BuildMenu are single objects shared by
		// all their buttons.
		return new Sprite(name);
	}
}
