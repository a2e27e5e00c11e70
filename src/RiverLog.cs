/*
 * Drives a river log that spins and bobs its floating body, and resets it when the level restarts
 * through the scene's refreshLevelDeles list. Start saves the initial angle, base move time and
 * body position, then refreshLevel restores them, starts the bobbing and schedules beginAction.
 * beginAction plays a looped sound and starts an endless rotation. On a log with willSink set,
 * sink lowers the body and then hides the log through sank; refreshLevel shows it again.
 */
using UnityEngine;
using System;
public class RiverLog:CC3Node,IRefreshLevel {
	public float actionBeginDelay = 0;
	private float baseWalkTime=0;
	public float logDir = 1;
	public float logSpeed = 1;
	private float iniAngle;
	public GameObject floatingBody;
	public bool willSink = false;
	bool isSinking = false;
	Vector3 floatingBodyPosition;
	void Start()
	{
		// The Contains check keeps one entry per log, so a restart refreshes it once.
		if (!CrystalHitScene.getInstance().currentRoadStride.refreshLevelDeles.Contains(this))
		{
			CrystalHitScene.getInstance().currentRoadStride.refreshLevelDeles.Add(this);
		}
		// Must run before refreshLevel, which restores from these saved values.
		saveForRestartLevel();
		refreshLevel();
	}
	void saveForRestartLevel()
	{
		iniAngle = transform.localEulerAngles.z;
		baseWalkTime = CrystalHitScene.getInstance().baseMoveTime;
		floatingBodyPosition = floatingBody.transform.position;
	}
	public void refreshLevel()
	{
		// Re-enables a log that sank deactivated.
		gameObject.SetActive(true);
		floatingBody.getOrAddCC3Node().stopAllActions();
		stopAllActions();
		isSinking = false;
		transform.localEulerAngles = new Vector3(0, 0, iniAngle);
		floatingBody.transform.position = floatingBodyPosition;
		runAction(CCSequence.actions(CCDelayTime.actionWithDuration(baseWalkTime * actionBeginDelay),
		                             CCCallFunc.actionWithTarget_selector(this,"beginAction")));	
		// With a remainder of 50 and logSpeed 2, rnd = (1 + 0.5) / 2 = 0.75 seconds for each half
		// of the bob.
		float rnd = (this.arc4random() % 100);
		rnd = (1+rnd/100);
		rnd = (rnd/(logSpeed));
		floatingBody.getOrAddCC3Node().stopAllActions();
		floatingBody.getOrAddCC3Node().runAction((CCSequence.actions(CC3MoveBy.actionWithDuration_moveBy(rnd,new Vector3(0,0.1f,0)),
		                                                             CC3MoveBy.actionWithDuration_moveBy(rnd,new Vector3(0,-0.1f,0)))).repeatForever());
	}
	
	public void beginAction()
	{
		if (!willSink) SoundManager_JW.getInstance().playLoopedSound("river");
		else SoundManager_JW.getInstance().playLoopedSound("lavariver");
		
		// One full turn takes baseWalkTime*10/logSpeed seconds, and the sign of logDir sets its
		// direction; with baseWalkTime 0.3 and logSpeed 2 that is 1.5 seconds.
		runAction(new CC3RotateBy(baseWalkTime*10/logSpeed, new Vector3(0,0,360*logDir)).repeatForever());		
	}
	public void sink()
	{
		if (!willSink) return;
		// refreshLevel clears this flag, so each log sinks at most once per attempt.
		if (isSinking) return;
		isSinking = true;
		//tingzhi shanxia
		floatingBody.getOrAddCC3Node().stopAllActions ();
        // The body waits two base move times, drops 0.5 units over 0.5 seconds, then calls sank.
        // The callback is passed as the string "sank", so renaming that method must update this
        // string.
        floatingBody.getOrAddCC3Node().runAction(CCSequence.actions(CCDelayTime.actionWithDuration(CrystalHitScene.getInstance().baseMoveTime*2),
                                                                    CC3MoveBy.actionWithDuration_moveBy(0.5f, new Vector3(0, -0.5f, 0)), CCCallFunc.actionWithTarget_selector(this, "sank")));
	}
	public void sank()
	{
		gameObject.SetActive(false);
	}
}
