/// <summary>
/// Scenes makes one CustomButtons button per value in each player's Custom group.
/// </summary>
public enum CustomButtonType
{
	Custom,
	Divide,
	Multiply,
	Restore,
	Help,
}
