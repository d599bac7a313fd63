/// <summary>
/// Scenes builds one BarraVidaGX bar per value in the GX skin.
/// </summary>
public enum LifeBarType
{
	Vertical,
	Radial,
}
