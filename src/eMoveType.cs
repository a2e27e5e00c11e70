/// <summary>
/// Easing choices with fixed codes 0 to 6. None sits at 3, so an unset field holds EaseIn.
/// </summary>
public enum eMoveType
{
	EaseIn = 0,
	EaseOut = 1,
	EaseInOut = 2,
	None = 3,
	EaseOutElastic = 4,
	EaseOutBack = 5,
	EaseOutBounce = 6,
}
