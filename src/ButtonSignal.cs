/// <summary>
/// Indexes the sprite arrays and ButtonContainers of Buttons.
/// </summary>
public enum ButtonSignal
{
	Negative,
	Positive,
	Custom,
}
