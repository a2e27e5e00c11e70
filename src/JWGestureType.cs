/// <summary>
/// The gesture kinds: a single tap and a pan.
/// </summary>
public enum JWGestureType
{
	TAP,
	PAN,
}
