/// <summary>
/// Seven members, numbered 0 to 6 in the order declared.
/// </summary>
public enum eAnimationType
{
	BoneAnimation,
	MoveTo,
	MoveBy,
	RotateTo,
	RotateBy,
	ScaleTo,
	ScaleBy,
}
