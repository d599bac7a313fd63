/// <summary>
/// The values index LifeController.skins, which are built GX first, then Vrains.
/// </summary>
public enum SkinType
{
	GX,
	Vrains,
}
