/// <summary>
/// Cast from the number in character.txt; no value has a name.
/// </summary>
public enum eCBuyType
{
}
