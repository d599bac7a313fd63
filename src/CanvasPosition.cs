/// <summary>
/// Four screen sides, counted round from the bottom.
/// </summary>
public enum CanvasPosition
{
	Bottom,
	Left,
	Top,
	Right,
}
