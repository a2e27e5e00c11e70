/*
 * Seven animation states, 0 to 6: three stay variants, eat, two die variants, walk.
 */
using UnityEngine;

public enum eNpcAnimationType
{
	stay1,
	stay2,
	stay3,
	eat,
	die1,
	die2,
	walk,
}
