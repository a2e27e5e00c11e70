using UnityEngine;

/// <summary>
/// A walking character: characterFigure carries the model, softBody plays its animations.
/// </summary>
public class MoveingNPC : CC3Node {

	public CC3Node characterFigure;
	public CC3Node softBody;
	[HideInInspector]
	public string walkAniTrack = eNpcAnimationType.walk.ToString();

	/// <summary>
	/// Starts the walk loop on softBody again.
	/// </summary>
	public void characterCheckAction() {
		softBody.stopAllActions();
		softBody.runAction(CC3Animate.actionWithAnimateName(walkAniTrack).repeatForever());
	}
}
