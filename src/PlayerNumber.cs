/// <summary>
/// One is the one-player game; the value also indexes the four players.
/// </summary>
public enum PlayerNumber
{
	One,
	Two,
	Three,
	Four,
}
