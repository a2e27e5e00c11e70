/*
 * Two win-gift kinds: Item at 0, the default, and Gem at 1.
 */
using UnityEngine;

public enum eWinGiftType
{
	Item,
	Gem,
}
