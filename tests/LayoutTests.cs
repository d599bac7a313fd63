/*
 * Checks layout and visual effects. One test plays a two-player game, with GX on player one and
 * Vrains on player two, and samples sizes, colours and materials across waits. The rest test
 * HSBColor, Gradient, FilledGridLayout and PercentageSizeAdjuster on objects built by the Rect
 * helper.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests
{
	/// <summary>
	/// These two readings are taken half a second apart to show that the GX effects animate.
	/// </summary>
	static Color HueColor() { return Game.Get<Image>("Players/Player1/GX(Clone)/Hue").color; }
	static float BarsWidth() { return Game.Get<RectTransform>("Players/Player1/GX(Clone)/Bars").sizeDelta.x; }

	[Fact]
	public void LayoutAndEffectsRunInTheGame()
	{
		Game.Start();
		Game.Click("Menu/Players/Two");
		Game.Click("Menu/Skins/Player2");
		Game.Click("Menu/Skins/Vrains");
		Game.Click("Menu/Play");
		Game.Wait(0.5f);
		Color hue = HueColor();
		float bars = BarsWidth();
		Game.Wait(0.5f);

		Assert.Null(GameObject.Find("FPS"));
		// The width matches the screen width of 1080 in the stub.
		Assert.Equal(new Vector2(1080, 470), Game.Get<GridLayoutGroup>("Players").cellSize);
		Assert.Equal(768, Game.Get<RectTransform>("Players/Player1/LifeArea").sizeDelta.y);
		Assert.Equal(AspectRatioFitter.AspectMode.HeightControlsWidth, Game.Get<AspectRatioFitter>("Players/Player1/LifeArea").aspectMode);
		// A different hue and bar width after another 0.5 s show that the effects advance with
		// time; the width also stays within 0 to 300.
		Assert.NotEqual(hue, HueColor());
		Assert.NotEqual(bars, BarsWidth());
		Assert.InRange(BarsWidth(), 0, 300);
		Assert.InRange(Game.Get<Image>("Players/Player1/GX(Clone)/BarVertical").material.GetFloat("_PercentageCropped"), 0.45f, 0.55f);
		var dots = Game.Get<Transform>("Players/Player2/Vrains(Clone)/Dots").GetComponentsInChildren<Image>().Skip(1);
		Assert.All(dots, d => Assert.True(d.color == Color.white || d.color == Color.clear));
		Assert.InRange(Game.Get<Renderer>("Players/Player2/Vrains(Clone)/Rainbow").sharedMaterial.GetTextureOffset("_MainTex").y, 0.01f, 1);
		// GetVertices applies the title's mesh effects, so sorted by height its vertices run from
		// black at the bottom to white at the top.
		var title = Game.Get<Text>("Title").GetVertices().OrderBy(v => v.position.y).ToList();
		Assert.Equal((Color32)Color.black, title.First().color);
		Assert.Equal((Color32)Color.white, title.Last().color);

		Game.Click("Players/Player1/Side/Rotate");
		Game.Wait(1);
		// Rotate turns the player by 90 degrees within a second; the angle is compared to two
		// decimal places.
		Assert.Equal(90, Game.Get<Transform>("Players/Player1").localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void HSBColorConvertsBothWays()
	{
		var red = new HSBColor(new Color(1, 0, 0, 0.5f));
		// Pure red gives hue 0, saturation 1 and brightness 1, with alpha 0.5 kept; hue 1/3 at
		// full saturation and brightness gives pure green.
		Assert.Equal((0f, 1f, 1f, 0.5f), (red.h, red.s, red.b, red.a));
		Assert.Equal(new Color(0, 1, 0, 1), new HSBColor(1 / 3f, 1, 1, 1).ToColor());

		// An arbitrary colour survives the round trip to four decimal places.
		var color = new HSBColor(new Color(0.2f, 0.4f, 0.6f)).ToColor();
		Assert.Equal(0.2f, color.r, 4);
		Assert.Equal(0.4f, color.g, 4);
		Assert.Equal(0.6f, color.b, 4);
	}

	[Fact]
	public void GradientMixesByHeight()
	{
		var vertices = new List<UIVertex>();
		foreach (float y in new[] { 0f, 5f, 10f })
			vertices.Add(new UIVertex { position = new Vector3(0, y, 0) });
		// The default gradient gives black to the lowest vertex and white to the highest; y 5 is
		// halfway between 0 and 10 and gets the middle grey 127.
		new GameObject("Gradient", typeof(RectTransform)).AddComponent<Gradient>().ModifyVertices(vertices);

		Assert.Equal(new Color32(0, 0, 0, 255), vertices[0].color);
		Assert.Equal(new Color32(127, 127, 127, 255), vertices[1].color);
		Assert.Equal(new Color32(255, 255, 255, 255), vertices[2].color);
	}

	/// <summary>
	/// Makes a RectTransform object of the given size; SetParent with false keeps the local values
	/// rather than the world position.
	/// </summary>
	static RectTransform Rect(string name, Transform parent, float width, float height)
	{
		var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		rect.SetParent(parent, false);
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}

	[Fact]
	public void GridCellsShareTheRectLessSpacingAndOneChildFillsIt()
	{
		Game.Start();
		var grid = Rect("Grid", null, 300, 200);
		var layout = grid.gameObject.AddComponent<FilledGridLayout>().GetComponent<GridLayoutGroup>();
		layout.spacing = new Vector2(10, 10);
		Rect("A", grid, 0, 0);
		// Wait(0) lets a frame run so FilledGridLayout can size the cells.
		Game.Wait(0);
		// A single child takes the whole 300 by 200 rect, with no spacing removed.
		Assert.Equal(new Vector2(300, 200), layout.cellSize);

		Rect("B", grid, 0, 0);
		Rect("C", grid, 0, 0);
		Game.Wait(0);
		// With three children the 10-unit spacing now counts: each cell gets 90 of the 300 width,
		// and the height drops to 170.
		Assert.Equal(new Vector2(90, 170), layout.cellSize);
	}

	[Fact]
	public void PercentageSizeTakesOnlyTheAdjustedAxes()
	{
		Game.Start();
		var child = Rect("Child", Rect("Parent", null, 400, 200), 50, 60);
		var size = child.gameObject.AddComponent<PercentageSizeAdjuster>();
		size.adjustWidth = true;
		size.percentageX = 25;
		size.percentageY = 50;
		Game.Wait(0);
		// Only the width is adjusted: 25 percent of the parent's 400 gives 100, and the height
		// stays 60 even though percentageY is set.
		Assert.Equal(new Vector2(100, 60), child.sizeDelta);

		size.adjustHeight = true;
		// DoUpdate takes the parent size as given: 25 percent of 800 is 200, and 50 percent of 100
		// is 50.
		size.DoUpdate(new Vector2(800, 100));
		Assert.Equal(new Vector2(200, 50), child.sizeDelta);
	}
}
