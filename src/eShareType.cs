/*
 * Four share choices numbered 0 to 3: fb, tw, native and rate.
 */
using UnityEngine;

public enum eShareType
{
	fb,
	tw,
	native,
	rate,
}
