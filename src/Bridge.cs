/*
 * In Awake, splits the comma-separated heights string and parses each piece into floatYShifts, and
 * also keeps the split strings in yShiftsStr. The bridge and door flags are only stored here.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

	public string heights;
	public bool isVerticalBrigde;
	public bool isLeftOrUpBridge;
	[HideInInspector]
	public NSMutableArray yShiftsStr;
	public bool isTwoWayDoor;
	public float[] floatYShifts;
	void Awake(){
		yShiftsStr = heights.componentsSeparatedByString(",");
		floatYShifts = new float[yShiftsStr.count];
		// For example, heights "0,1.5,3" gives floatYShifts {0, 1.5, 3}. A piece that is not a
		// number makes float.Parse throw a FormatException in Awake.
		for (int yShiftStrIndex = 0; yShiftStrIndex < yShiftsStr.count; yShiftStrIndex ++) {
			floatYShifts[yShiftStrIndex] = float.Parse((string)yShiftsStr.objectAtIndex(yShiftStrIndex));
		}
	}
}
