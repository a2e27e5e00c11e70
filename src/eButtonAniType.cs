/// <summary>
/// Three members, numbered 0 to 2 in the order declared.
/// </summary>
public enum eButtonAniType
{
	Normal,
	BoradButton,
	DButton,
}
