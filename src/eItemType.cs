/// <summary>
/// Five treasure kinds, then None at 5, so an unset field holds Treasure_Small.
/// </summary>
public enum eItemType
{
	Treasure_Small,
	Treasure_Medium,
	Treasure_Big,
	Treasure_Huge,
	Treasure_Food,
	None,
}
