/// <summary>
/// Four stages of showing and hiding; Hidden is the default 0.
/// </summary>
public enum ButtonStatus
{
	Hidden,
	FadingIn,
	OnScreen,
	FadingOut,
}
