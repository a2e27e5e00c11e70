using UnityEngine;

/// <summary>
/// What a Button3D fires when it is released over itself.
/// </summary>
public abstract class UIEvents : MonoBehaviour {
	public abstract void triggerEvent();
}
