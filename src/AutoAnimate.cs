/*
 * Builds a cocos-style action for this object's CC3Node from inspector settings and runs it, and
 * can chain into a sibling AutoAnimate on the same GameObject. triggerAnimation picks a base
 * action by animationType, wraps it in an ease by easeType and repeats it forever if willRepeat is
 * set. It then puts a DelayTime wait in front and, when a sibling's sequenceIndex matches
 * nextSequenceIndex, a call to that sibling's triggerAnimation at the end. OnEnable must fetch the
 * node before the auto run, and OnDisable stops the node's actions. Awake registers the component
 * by triggerByCodeId in a shared scene dictionary so code can trigger it directly.
 */
using UnityEngine;

public class AutoAnimate : MonoBehaviour {

	public bool willAutoRun = true;

	public eAnimationType animationType = eAnimationType.BoneAnimation;
	public Vector3 amount = new Vector3(0,0,0);
	public float actionDuration = 1;
	public eMoveType easeType = eMoveType.None;
	public float DelayTime;
	public int sequenceIndex = -1;			//sequenceIndex 是此物件的 序列 值
	public int nextSequenceIndex = -1;		//nextSequenceIndex 是下一個物件的 序列 值
	public bool willRepeat;
	public AnimationClip ac;
	[Range(0,3)]
	public float animationSpeed = 1;

	public int triggerByCodeId = -1;			//TriggerByCode 則是直接給 Script Method 呼叫的方式 , 如果有給 Id 才會進入 Happy dictionaray 管理

	private CC3Node node;
	void Awake () {
		// Only positive ids register. An existing entry for the same id is removed first, so the
		// newest component wins and Add does not throw on a duplicate key.
		if(triggerByCodeId >0 ){
			if (CrystalHitScene.getInstance().autoAAs.ContainsKey(triggerByCodeId)) {
				CrystalHitScene.getInstance().autoAAs.Remove(triggerByCodeId);	
			}
			CrystalHitScene.getInstance().autoAAs.Add(triggerByCodeId,this);
		}
	}

	void OnEnable () {

		// node has to be assigned here, before triggerAnimation runs, because triggerAnimation
		// uses the field without fetching it.
		node = this.gameObject.getOrAddCC3Node();

		if (willAutoRun) {
			triggerAnimation ();
		}
	}
	
	void OnDisable () {
		node = this.gameObject.getOrAddCC3Node();
		// Stops every action running on the node, not only the ones this component started.
		node.stopAllActions ();
	}

	public void triggerAnimation(){
		CCActions action = null;

		if (animationType == eAnimationType.BoneAnimation) {
			// Only the clip's name is passed, and speed comes from animationSpeed, which is
			// limited to 0–3 in the inspector.
			action = CC3Animate.actionWithAnimateName(ac.name,animationSpeed);

		}else  if (animationType == eAnimationType.MoveTo) {
			action = CC3MoveTo.actionWithDuration_moveTo(actionDuration,amount);
		}else  if (animationType == eAnimationType.MoveBy) {
			action = CC3MoveBy.actionWithDuration_moveBy(actionDuration,amount);
		}else  if (animationType == eAnimationType.RotateTo) {
			action = CC3RotateTo.actionWithDuration_rotateTo(actionDuration,amount);
		}else  if (animationType == eAnimationType.RotateBy) {
			action = CC3RotateBy.actionWithDuration_rotateBy(actionDuration,amount);
		}else  if (animationType == eAnimationType.ScaleTo) {
			action = CC3ScaleTo.actionWithDuration_scaleTo(actionDuration,amount);
		}else  if (animationType == eAnimationType.ScaleBy) {
			action = CC3ScaleBy.actionWithDuration_scaleBy(actionDuration,amount);
		}
		
		// eMoveType.None, or any value not listed here, leaves the action unwrapped.
		if (easeType == eMoveType.EaseIn) {
			action = CCEaseIn.actionWithAction(action);
		}else if (easeType == eMoveType.EaseOut) {
			action = CCEaseOut.actionWithAction(action);
		}else if (easeType == eMoveType.EaseInOut) {
			action = CCEaseInOut.actionWithAction(action);
		}else if (easeType == eMoveType.EaseOutElastic) {
			action = CCEaseOutElastic.actionWithAction(action);
		}else if (easeType == eMoveType.EaseOutBack) {
			action = CCEaseOutBack.actionWithAction(action);
		}else if (easeType == eMoveType.EaseOutBounce) {
			action = CCEaseOutBounce.actionWithAction(action);
		}
		
		// A repeat-forever action never finishes, so the next-in-sequence callback added below is
		// never reached.
		if (willRepeat) {
			action = CCRepeatForever.actionWithAction(action);
		}

		if (nextSequenceIndex >= 0) {		//nextSequenceIndex 是下一個物件的 序列 值
			bool findNext = false;
			// Only AutoAnimate components on this same GameObject are searched, and the first one
			// whose sequenceIndex matches is used. For example, with nextSequenceIndex 2 and a
			// sibling at sequenceIndex 2, the sibling's triggerAnimation runs after the delay and
			// this action end, and it may chain further.
			foreach (AutoAnimate autoAnimate in this.GetComponents<AutoAnimate>()) {
				if (autoAnimate.sequenceIndex == nextSequenceIndex) {
					action = CCSequence.actions (CCDelayTime.actionWithDuration (DelayTime), action, CCCallFunc.actionWithTarget_selector (autoAnimate, "triggerAnimation"));
					findNext = true;
					break;
				}
			}
			// With no match, only the delay and this action run.
			if (!findNext) {
				action = CCSequence.actions (CCDelayTime.actionWithDuration (DelayTime), action);
			}
		}else{ 		//有可能只有一個控制動畫，沒有下個動畫
			action = CCSequence.actions (CCDelayTime.actionWithDuration (DelayTime), action);
		}

		node.runAction(action);
	}
}
