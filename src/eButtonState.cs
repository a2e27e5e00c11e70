/// <summary>
/// Two members: Normal is 0 and the default, highlight 1.
/// </summary>
public enum eButtonState
{
	Normal,
	highlight,
}
