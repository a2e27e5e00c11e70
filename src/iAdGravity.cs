/*
 * Two vertical positions: TOP at 0, the default, and BOTTOM at 1.
 */
using LitJson;
using UnityEngine;

public enum iAdGravity
{
	TOP,
	BOTTOM,
}
