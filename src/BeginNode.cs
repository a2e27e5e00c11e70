/*
 * Awake stores this node as the scene's beginRotateContainer, so the last BeginNode to wake
 * replaces any earlier one.
 */
using UnityEngine;

public class BeginNode : CC3Node {
	void Awake () {
		CrystalHitScene.getInstance().beginRotateContainer = this;
	}
}
