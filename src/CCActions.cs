using UnityEngine;

/// <summary>
/// Description of one action for CCNode's runner: actionType picks what it does, amount and dur
/// are its target and length, easeType names the curve (null is linear).
/// </summary>
public class CCActions {

	public int actionType;
	public Vector3 amount;
	public float dur;
	public string easeType;

	public CCActions repeatForever() {
		return CCRepeatForever.actionWithAction(this);
	}
}
