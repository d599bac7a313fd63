/// <summary>
/// Idle is the default 0; the other two values are transitions.
/// </summary>
public enum PopUpStatus
{
	Idle,
	TurningOn,
	TurningOff,
}
