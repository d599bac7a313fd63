/// <summary>
/// Four visibility states, with Hidden as the default 0.
/// </summary>
public enum ObjectVisibilityStatus
{
	Hidden,
	TurningOn,
	Shown,
	TurningOff,
}
