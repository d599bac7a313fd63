/// <summary>
/// A two-state switch, with Off as the default value 0.
/// </summary>
public enum ControllerStatus
{
	Off,
	On,
}
