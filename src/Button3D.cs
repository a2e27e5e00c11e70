/*
 * A 3D button that gets tap gestures from the shared UserInteractionHandler under a unique key. A
 * tap down on its own collider selects it, which plays a press animation and sound. A tap up
 * clears the selection, animates back and fires the UIEvents component only if the up hit also
 * lands on this object. isFunctional switches a gray tint through LowPolyShaderIni, and while it
 * is false both tap handlers return false. Awake records the original scale that the release
 * animation and restoreScale go back to, and OnDestroy unregisters the key.
 */
using UnityEngine;

public class Button3D : CC3Node,IProtocolOfUserInteraction {

	private bool _isFunctional = true , _isSelected = false;
	public eButtonAniType aniType ;

	private Vector3 oriScale;
	private string nameKey = string.Empty;
	private LowPolyShaderIni lowPoly;
	public GameObject nomalSprite , selectSprite;

	public string buttonDownSound = "3dbuttonpress";
	public string buttonUpSound = "3dbuttonup";

	/// <summary>
	/// Does nothing unless both sprites are assigned, and state values other than Normal and
	/// highlight change nothing.
	/// </summary>
	public void changeState(eButtonState state){
		if (this.nomalSprite != null && this.selectSprite != null) {
			if (state == eButtonState.Normal) {
				nomalSprite.SetActive(true);
				selectSprite.SetActive(false);
			}else if (state == eButtonState.highlight) {
				nomalSprite.SetActive(false);
				selectSprite.SetActive(true);
			}
		}
	}
	
	//是否可用 , 外部可以擁有判斷按鈕是否可功能 , 可用 / 不可用
	public bool isFunctional{
		get{
			return _isFunctional;
		}set{
			// Returns early on an unchanged value, so the tint is not applied again.
			if (_isFunctional == value) {
				return;
			}
			_isFunctional = value;

			if (_isFunctional) {
				funtional ();
			}else{
				unFuntional();
			}
		}
	}

	public bool isSelected{
		get{
			return _isSelected ;
		}set{
			// Unlike isFunctional, every set replays the animation and sound, even when the value
			// is the same.
			_isSelected = value;
			if (_isSelected) {
				highLight();
			}else{
				notHighLight();
			}
		}
	}
	void Awake () {
		// The copy is taken before any press animation can change the scale.
		oriScale = new Vector3(transform.localScale.x , transform.localScale.y ,transform.localScale.z);

		//避免命名重覆
		nameKey = "Button" + this.arc4random() + this.timeIntervalSince1970() +  this.arc4random();

		//protocol object -> add delegate
		if (UserInteractionHandler.getInstance() != null) {
			// Registers for TAP gestures only.
			UserInteractionHandler.getInstance ().addGestureDelegate (this,nameKey,(int)JWGestureType.TAP);
		}

		lowPoly = GetComponent<LowPolyShaderIni>();		//如果按鈕不能按了 . 會把按鈕變灰色 也就是lowPoly 的 setGrayScaleVertexColorWithTint 的設計
		if (lowPoly == null) {
			lowPoly = GetComponentInChildren<LowPolyShaderIni>();
		}
	}

	void OnDisable () {
		restoreScale();
	}

	public void restoreScale(){
		transform.localScale = oriScale;
	}

	#region IProtocolOfUserInteraction implementation
	public bool delegatePaned(UnityEngine.Vector2 pos, UnityEngine.Vector2 tran, UnityEngine.Vector2 velocity, UnityEngine.TouchPhase phase, UnityEngine.RaycastHit[] o)
	{
		return false;
	}

	public bool delegateTappedUpWithHits(RaycastHit[] o)
	{
		// Returns false, leaving the tap-up unhandled, when the button is disabled, inactive, or
		// was not pressed down first.
		if (!isFunctional || !gameObject.activeSelf || !isSelected) {
			return false;
		}

		bool isValid = false;

		foreach(RaycastHit hitInfo in o){
			if (hitInfo.collider != null && hitInfo.collider.gameObject == gameObject) {
				isValid = true;
			}		
		}

		UIEvents events = GetComponent<UIEvents>();
		if (events != null && isValid) {
			events.triggerEvent();			//必須是 hit 在自身才觸發事件
		}

		// Selection is cleared even when the release lands elsewhere. Dragging off therefore
		// cancels without firing the event but still returns true.
		isSelected = false;

		return true;
	}

	public bool delegateTappedDownWithHits(UnityEngine.RaycastHit[] o)
	{
		if (!isFunctional) {
			return false;
		}

		// Returns true on the first hit on this collider. isSelected is set only if it is not
		// already selected, so the press feedback does not replay.
		foreach(RaycastHit hitInfo in o){
			if (hitInfo.collider != null && hitInfo.collider.gameObject == gameObject) {
				if (!isSelected) {
					isSelected = true;
				}
				return true;
			}		
		}

		return false;
	}
	#endregion

	private void highLight(){
		if (aniType == eButtonAniType.Normal) {
			// Normal squashes y to 20% over 0.15 s, so an original y of 1 becomes 0.2. DButton
			// below squashes it to 80% instead.
			this.runAction(CC3ScaleTo.actionWithDuration_scaleTo(0.15f , new Vector3(oriScale.x , oriScale.y * 0.2f ,oriScale.z)));
		}else if(aniType == eButtonAniType.BoradButton) {
			// BoradButton tilts 15 degrees about x with a bounce ease instead of scaling, and the
			// release rotates back to zero.
			this.runAction(CCEaseOutBounce.act(new CC3RotateTo(0.15f,new Vector3(15,0,0))));
		}else if(aniType == eButtonAniType.DButton) {
			this.runAction(CC3ScaleTo.actionWithDuration_scaleTo(0.15f , new Vector3(oriScale.x , oriScale.y * 0.8f ,oriScale.z)));
		}

		SoundManager_JW.getInstance().playButtonDownSound(buttonDownSound);
	}

	private void notHighLight(){
		if (aniType == eButtonAniType.Normal) {
			this.runAction(CC3ScaleTo.actionWithDuration_scaleTo(0.15f , oriScale));
		}else if(aniType == eButtonAniType.BoradButton) {
			this.runAction(CCEaseOutBounce.act(new CC3RotateTo(0.15f,new Vector3(0,0,0))));
		}else if(aniType == eButtonAniType.DButton) {
			this.runAction(CC3ScaleTo.actionWithDuration_scaleTo(0.15f , oriScale));
		}

		SoundManager_JW.getInstance().playButtonUpSound(buttonUpSound);
	}

	private void unFuntional(){
		if (lowPoly != null) {
			// A light 0.85 gray tint marks the button as unusable, and funtional restores the
			// stored vertex colors.
			lowPoly.setGrayScaleVertexColorWithTint(new Color (0.85f , 0.85f, 0.85f , 1) );
		}
	}

	private void funtional(){
		if (lowPoly != null) {
			lowPoly.restoreVertexColor();
		}
	}

	void OnDestroy () {
		UserInteractionHandler uiHandler = UserInteractionHandler.getInstance();
		if(uiHandler != null){
			// Removes the delegate under the key made in Awake.
			UserInteractionHandler.getInstance().removeDele(nameKey);
		}
	}



}
