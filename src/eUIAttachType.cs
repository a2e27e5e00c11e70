/// <summary>
/// Two attachment modes: AttachToBorder at 0, the default, and AttachToCenter at 1.
/// </summary>
public enum eUIAttachType
{
	AttachToBorder,
	AttachToCenter,
}
