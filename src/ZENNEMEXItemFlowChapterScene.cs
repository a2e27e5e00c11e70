/*
 * Scrolls a row of six chapter cards by moving the main camera along z, snaps it to the nearest
 * card, and shows a character-unlock card. Pan gestures set a drag speed. Each frame, Update damps
 * that speed, adds spring forces toward the valid range or the nearest card, moves the camera,
 * then selects the card under it and cross-fades the backdrops. gotoLastChapter hands a
 * destination to ZENNEMEXNavigatingCamera and marks a jump as pending, and Update only waits for
 * arrival until it clears. showCharacterGift presents the first unowned character and marks it
 * owned; closeBuyChara shrinks the card and hideBuyChara continues into chapter entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

public class ZENNEMEXItemFlowChapterScene : CC3Node, IDisableControl, IProtocolOfUserInteraction
{
	/// <summary>
	/// Camera distance (negated local z) of card 0. Update overwrites it with cameraStartZposOri
	/// plus any lock offset, so the inspector value is kept in cameraStartZposOri from Awake.
	/// </summary>
	public float cameraStartZpos;
	public GameObject totalStarNumGo;

	[HideInInspector]
	public int selectItemIndex;

	/// <summary>
	/// Set to 6 at the start of every Update; it is 0 before the first frame.
	/// </summary>
	int itemNumber;
	/// <summary>
	/// Scroll speed in z units per second: set by pans, multiplied by 0.9 each frame, and scaled by
	/// Time.deltaTime when applied.
	/// </summary>
	float _dragSpeed;
	/// <summary>
	/// True between enableControl and disableControl; Update skips all drag physics while it is
	/// false.
	/// </summary>
	bool isControl;
	public float cameraStartZposOri;

	public GameObject starbelowPic;
	public GameObject unlockC5Btn;

	public bool isForceGoTo;

	/// <summary>
	/// Card refreshed most recently, so reselecting the same index each frame does no work.
	/// </summary>
	private GameObject _lastChosenItem;
	/// <summary>
	/// Stops closeBuyChara from starting its close animations twice; showCharacterGift resets it.
	/// </summary>
	bool isClosing;
	public GameObject buyCharaContainer;
	public GameObject charaContainer;
	public GameObject charaName;
	public GameObject maxEnNum;
	BeanCharaDetail chosenOne;
	public GameObject speedPercentText;

	public UIEvents_SelectChapter selectChapter;

	public float itemWidth = 5;
	/// <summary>
	/// 99999 means no jump is pending.
	/// </summary>
	int desItemIndex = 99999;
	public List<GameObject> chapterSelects = new List<GameObject> ();

	/// <summary>
	/// -1 means no chapter lock; otherwise the camera is sprung to this card.
	/// </summary>
	int lockChapter = -1;

	/// <summary>
	/// Keeps the first selection (the forced one in Awake) silent.
	/// </summary>
	bool specialShiftSound = true;

	void Awake ()
	{
		this._dragSpeed = 0;
		unlockC5Btn.SetActive (false);
		// The unlock button is shown only when the saved integer under this key plus 4 is zero or
		// less.
		if (ZENNEMEXGameModel.getInstance ().getIntData ("KZXFBKV873Y4RJUNFIGVADfdg43" + 4) <= 0) {
			unlockC5Btn.SetActive (true);
		}
		SceneContainer scene = GetComponent<SceneContainer> ();
		scene.deles.Add (this.gameObject);

		cameraStartZposOri = cameraStartZpos;

		CrystalHitScene.getInstance ().totalStarNum = totalStarNumGo.GetComponent<Text> ();
		buyCharaContainer.SetActive (false);

		// Total stars across chapters 0 to 5, written to the shared star label.
		int allStarNum = 0;
		for (int i=0; i<6; i++) {
			allStarNum += ZENNEMEXUtils.getStarNumberOfChapter (i);
		}
		CrystalHitScene.getInstance ().totalStarNum.text = string.Empty + allStarNum;
		// Forced refresh of card 0; this consumes specialShiftSound, so no page sound plays.
		selectItemAtIndex (0, true);

		// Reset after the forced selection so the first gotoLastChapter uses getNewChapid rather
		// than card 0.
		this.selectItemIndex = -1;
	}

	public void showUnlockChapter5 ()
	{
		// gotoLastChapter reads and clears this value, so the jump targets card 4.
		CrystalHitScene.getInstance ().specialGoBackToChapter = 4;
		CrystalHitScene.getInstance ().mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ().enabled = true;
		this.gotoLastChapter ();
		CrystalHitScene.getInstance ().buyChapter5 ();
	}

	public void showUnlockChapter6 ()
	{
		CrystalHitScene.getInstance ().specialGoBackToChapter = 5;
		CrystalHitScene.getInstance ().mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ().enabled = true;
		this.gotoLastChapter ();
	}

	public void hideUnlockChap5 ()
	{
		unlockC5Btn.SetActive (false);
	}

	public void gotoLastChapter ()
	{
		// Forced or first-time jumps go to getNewChapid; a stored index of 5 or more is replaced
		// the same way, while 0 to 4 is kept.
		if (this.selectItemIndex < 0 || this.isForceGoTo) {
			this.desItemIndex = ZENNEMEXUtils.getNewChapid ();
		} else {
			desItemIndex = this.selectItemIndex;
			if (desItemIndex >= 5) {
				desItemIndex = ZENNEMEXUtils.getNewChapid ();
			}
		}


		// A pending special target overrides the choice and is consumed.
		if (CrystalHitScene.getInstance ().specialGoBackToChapter >= 0) {
			desItemIndex = CrystalHitScene.getInstance ().specialGoBackToChapter;
			CrystalHitScene.getInstance ().specialGoBackToChapter = -1;
		}

		this.selectItemIndex = desItemIndex;
		// Uses cameraStartZpos as it currently stands, which Update shifts during a lock. With
		// cameraStartZpos 10, itemWidth 5 and index 3, z is -25.
		float z = -(cameraStartZpos + desItemIndex * itemWidth);
		CrystalHitScene.getInstance ().mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ()
			.desCameraLocation = new Vector3 (CrystalHitScene.getInstance ().mainCamera.transform.localPosition.x, CrystalHitScene.getInstance ().mainCamera.transform.localPosition.y, z);

		// Clears leftover momentum so it does not act once navigation ends.
		this._dragSpeed = 0;
		isForceGoTo = false;
	}

	public void setEnableControl (bool enable)
	{
		if (enable) {
			this.enableControl ();
		} else {
			this.disableControl ();
		}
		// Enabling also jumps to the chosen chapter.
		if (enable) {
			this.gotoLastChapter ();
		}
	}

	//to comply with eventAcceptor
	public void hideUI ()
	{
		this.disableControl ();
		this.visible = false;
	}

	void addGesture ()
	{
		//add gesture
		UserInteractionHandler.getInstance ().addGestureDelegate (this, "ZENNEMEXItemFlowChpaterScene_Pan", (int)JWGestureType.PAN);
	}

	/// <summary>
	/// Horizontal swipe speed becomes scroll speed with its sign flipped: velocity.x of -400 gives
	/// _dragSpeed 20.
	/// </summary>
	public bool delegatePaned (Vector2 pos, Vector2 tran, Vector2 velocity, TouchPhase phase, RaycastHit[] hits)
	{
		this._dragSpeed = -velocity.x * 0.05f;

		return false;
	}

	public bool delegateTappedUpWithHits (RaycastHit[] o)
	{
		return false;
	}

	public bool delegateTappedDownWithHits (RaycastHit[] o)
	{
		return false;
	}

	public void enableControl ()
	{
		// Registered under a name that disableControl removes by the same string, so both must
		// match.
		addGesture ();
		this.isControl = true;
	}

	public void disableControl ()
	{
		UserInteractionHandler.getInstance ().removeDele ("ZENNEMEXItemFlowChpaterScene_Pan");
		this.isControl = false;
	}

	public void lockToOneChapter (int index)
	{
		lockChapter = index;
	}

	public void unlockOneChapter ()
	{
		lockChapter = -1;
	}

	void Update ()
	{
		Camera mainCamera = CrystalHitScene.getInstance ().mainCamera;
		itemNumber = 6;
		// While a jump target is pending, ZENNEMEXNavigatingCamera moves the camera and drag handling
		// is skipped. The target clears once the camera is within 0.5 on z, or as soon as a
		// chapter lock is active.
		if (desItemIndex != 99999) {
			// A lock cancels any pending jump at once.
			if (lockChapter >= 0) {
				desItemIndex = 99999;
				mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ().enabled = false;
			} else {
				Vector3 camLoc = mainCamera.transform.localPosition;
				Vector3 desLoc = mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ().desCameraLocation;
				if (Mathf.Abs (camLoc.z - desLoc.z) < 0.5f) {
					desItemIndex = 99999;
					mainCamera.GetComponent<ZENNEMEXNavigatingCamera> ().enabled = false;
				}
			}

			return;
		}
		if (!isControl) {
			return;
		}

		//friciton
		this._dragSpeed *= 0.9f;

		//velocity
		float velocity = _dragSpeed;

		// Both branches add -25 times the offset d from the locked card, a stiff spring: d = 2
		// adds -50. This speed is not clamped.
		if (lockChapter >= 0) {

			cameraStartZpos = cameraStartZposOri + itemWidth * lockChapter;

			if ((-mainCamera.transform.localPosition.z - cameraStartZpos) < 0) {
				velocity += -(-mainCamera.transform.localPosition.z - cameraStartZpos) * 25;
			} else {
				velocity -= 25 * (-mainCamera.transform.localPosition.z - cameraStartZpos);
			}

			// A positive velocity makes the camera's z more negative, moving toward later cards.
			mainCamera.transform.localPosition = new Vector3 (mainCamera.transform.localPosition.x,
				mainCamera.transform.localPosition.y,
				-(-mainCamera.transform.localPosition.z + Time.deltaTime * velocity));

			// The selection stays on the locked card. changeBackDropAtIndex is not called here, so
			// the backdrops keep whatever was last set.
			this.selectItemAtIndex (lockChapter, false);

		} else {
			cameraStartZpos = cameraStartZposOri;
			/*when camera overstep*/
			if ((-mainCamera.transform.localPosition.z - cameraStartZpos) < 0) {
				velocity += -(-mainCamera.transform.localPosition.z - cameraStartZpos) * 5;
			} else if ((-mainCamera.transform.localPosition.z - cameraStartZpos) > itemWidth * (itemNumber - 1)) {
				velocity -= 5 * (-mainCamera.transform.localPosition.z - cameraStartZpos - itemWidth * (itemNumber - 1));
			} else {

				/*to make all postition fixed to a grid*/
				int index = getIndexFromCamraLocation ();
				// The signed distance to the nearest card's slot. With d = 7 and width 5, the
				// index is 1 and desloc is -2, pulling back toward card 1.
				float desloc = -(-mainCamera.transform.localPosition.z - cameraStartZpos) + index * itemWidth;
				velocity += desloc * 1;

			}

			mainCamera.transform.localPosition = new Vector3 (mainCamera.transform.localPosition.x,
				mainCamera.transform.localPosition.y,
				-(-mainCamera.transform.localPosition.z + Time.deltaTime * Mathf.Clamp (velocity, -200, 200)));


			//update current selected object
			this.checkAndSelectItem ();
		}
	}

	public void checkAndSelectItem ()
	{
		int index = getIndexFromCamraLocation ();

		// The nearest-card index can fall outside 0..5 when overscrolled; for example, d = -8
		// gives -1.
		index = Mathf.Max (index, 0);
		index = Mathf.Min (index, itemNumber - 1);

		this.selectItemAtIndex (index, false);

		this.changeBackDropAtIndex (index);
	}

	public void selectItemAtIndex (int index, bool willForceToRefresh)
	{
		CharpterSelect cStaff = this.chapterSelects [index].GetComponent<CharpterSelect> ();

		// Returns early when this card is already the chosen one, unless a refresh is forced.
		if ((cStaff == null || cStaff.gameObject == this._lastChosenItem) && !willForceToRefresh) {
			return;
		}

		cStaff.refreshData ();

		this.selectItemIndex = index;

		//play sound
		if (!this.specialShiftSound) {
			SoundManager_JW.getInstance ().playConcurrent ("pageshift");
		} else {
			specialShiftSound = false;
		}

		this._lastChosenItem = cStaff.gameObject;

		// The title and name are assigned only when the localized text differs from what is shown.
		if (!cStaff.charTitle.GetComponent<Text> ().text.isEqualToString (Config.getLanFoStr (cStaff.charTitleStr)))
			cStaff.charTitle.GetComponent<Text> ().text = Config.getLanFoStr (cStaff.charTitleStr);
		if (!cStaff.charName.GetComponent<Text> ().text.isEqualToString (Config.getLanFoStr (cStaff.charNameStr)))
			cStaff.charName.GetComponent<Text> ().text = Config.getLanFoStr (cStaff.charNameStr);
		// Shown as stars gained out of 45.
		cStaff.stars.GetComponent<Text> ().text = cStaff.starGainInChapter + "/45";
		CrystalHitScene.getInstance ().currentChapIND = index;
	}

	void changeBackDropAtIndex (int index)
	{
		// Skipped when either backdrop is missing.
		if (CrystalHitScene.getInstance ().backDropBelow == null || CrystalHitScene.getInstance ().backDropAbove == null) {
			return;
		}

		Image chapBelow = CrystalHitScene.getInstance ().backDropBelow.GetComponent<Image> ();
		Image chapAbove = CrystalHitScene.getInstance ().backDropAbove.GetComponent<Image> ();

		CharpterSelect cs = this.chapterSelects [index].GetComponent<CharpterSelect> ();
		chapBelow.sprite = GameLauncher.getInstance ().spriteSheetsDic [cs.bgName];

		//get offset progress
		float offsetProg = (-CrystalHitScene.getInstance ().mainCamera.transform.localPosition.z
		                   - cameraStartZpos - index * itemWidth) / (0.5f * itemWidth);
		offsetProg = Mathf.Min (Mathf.Max (-1, offsetProg), 1);
		// The upper image shows the neighbour in the direction of the offset, clamped at the row
		// ends, and its alpha equals the offset's magnitude. An offset of exactly 0 picks the
		// previous card at alpha 0.
		if (offsetProg > 0) {
			index++;
			index = Mathf.Min (this.chapterSelects.Count - 1, index);
		} else {
			index--;
			index = Mathf.Max (0, index);
		}
		cs = this.chapterSelects [index].GetComponent<CharpterSelect> ();
		chapAbove.sprite = GameLauncher.getInstance ().spriteSheetsDic [cs.bgName];

		chapAbove.color = new Color (1, 1, 1, Mathf.Abs (offsetProg));
	}

	int getIndexFromCamraLocation ()
	{
		// Adding half a width before the cast rounds to the nearest card: d = 12 with width 5
		// gives 14.5/5, so 2. The cast truncates toward zero, so small negative values also give
		// 0.
		int index = (int)((-CrystalHitScene.getInstance ().mainCamera.transform.localPosition.z - cameraStartZpos + 0.5f * itemWidth) / itemWidth);
		return index;
	}

	void beginEnterChooseLevel ()
	{
		selectChapter.gogogo ();
	}

	public void showCharacterGift (UIEvents_SelectChapter chapterEvent)
	{
		// Kept so that beginEnterChooseLevel can continue later.
		selectChapter = chapterEvent;

		chosenOne = null;
		charaContainer.SetActive (true);
		// Picks the first character in config order whose saved ownership value is zero or less.
		foreach (BeanCharaDetail bean in Config.getInstance().charaInfos) {
			int boughtCharaName = ZENNEMEXGameModel.getInstance ().getIntData ("asdfas wfv3" + bean.fileName);
			if (boughtCharaName <= 0) {
				chosenOne = bean;
				break;
			}
		}

		// When every character is owned, it goes straight to chapter entry without showing the
		// card.
		if (chosenOne == null) {
			beginEnterChooseLevel ();
			return;
		}

		SoundManager_JW.getInstance ().playConcurrent ("UIshowup");

		CrystalHitScene.getInstance ().darkBG.SetActive (true);
		UserInteractionHandler.getInstance ().changeGameControl (false, this);
		this.isClosing = false;

		buyCharaContainer.SetActive (true);
		// Starts almost invisible, then eases out with overshoot to full size over 0.65 s.
		buyCharaContainer.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
		// card apear
		ZENNEMEXUtils.getOrAddCC3Node (buyCharaContainer)
			.runAction (CCEaseOutBack.act (CC3ScaleTo.actionWithDuration_scaleTo (0.65f, new Vector3 (1.0f, 1.0f, 1.0f))));

		// Clears any earlier preview model before loading the new one.
		foreach (Transform tran in charaContainer.transform) {
			Destroy (tran.gameObject);
		}
		MoveingNPC charNPC = MovingNPCLoader.loadMovingNpcByName (chosenOne.fileName, "Characters");
		charNPC.transform.SetParent (charaContainer.transform);
		charNPC.transform.localPosition = new Vector3 (0, 0, 0);
		charNPC.transform.localEulerAngles = new Vector3 (0, 0, 0);
		charNPC.transform.localScale = new Vector3 (1, 1, 1);

		charNPC.characterFigure.location = new Vector3 (0, 0, 0);
		// The preview walks in a loop and turns 360 degrees every 10 seconds.
		charNPC.softBody.runAction (CC3Animate.actionWithAnimateName (charNPC.walkAniTrack).repeatForever ());
		charNPC.runAction (CC3RotateBy.actionWithDuration_rotateBy (10.0f, new Vector3 (0, 360, 0)).repeatForever ());
		charaName.GetComponent<Text> ().text = Config.getLanFoStr (chosenOne.charaName);
		maxEnNum.GetComponent<Text> ().text = string.Empty + ZENNEMEXUtils.getEnergyNumFromLevel (chosenOne.colstLevel);
		// The speed bonus is 10% per level above 1, so level 3 shows +20%.
		speedPercentText.GetComponent<Text> ().text = "+" + ((chosenOne.colstLevel - 1) * 10) + "%";
		CrystalHitScene.getInstance ().temCharName = chosenOne.fileName;

		//own them 
		GameLauncher.getInstance ().showMessage ("unlockcharacter");

		// The character is marked owned as soon as it is shown, so the next call offers the next
		// character.
		ZENNEMEXGameModel.getInstance ().changeData_intValue ("asdfas wfv3" + chosenOne.fileName, 100);
	}

	public void selectCharacter ()
	{
		// Stores the previewed character's name under this key before closing.
		ZENNEMEXGameModel.getInstance ().changeData_Stringdata ("FA943OIJa.Z()*OIWE4",
			CrystalHitScene.getInstance ().temCharName);
		closeBuyChara ();
	}

	public void closeBuyChara ()
	{
		if (isClosing) {
			return;
		}
		SoundManager_JW.getInstance ().playConcurrent ("3dbuttonpress");
		this.isClosing = true;

		// The first sequence shrinks the card over 0.3 s and then calls hideBuyChara. The second
		// calls hideBlurEffect after 0.15 s, in parallel.
		ZENNEMEXUtils.getOrAddCC3Node (buyCharaContainer).runAction (new CCActions[]{
			CCEaseIn.act (CC3ScaleTo.actionWithDuration_scaleTo (0.3f, new Vector3 (0.001f, 0.001f, 0.001f))),
			CCCallFunc.actionWithTarget_selector (this, "hideBuyChara")
		});

		ZENNEMEXUtils.getOrAddCC3Node (buyCharaContainer).runAction (new CCActions[]{
			CCDelayTime.actionWithDuration (0.15f),
			CCCallFunc.actionWithTarget_selector (CrystalHitScene.getInstance (), "hideBlurEffect")
		});

		// Expects the preview model loaded by showCharacterGift to be the container's first child.
		ZENNEMEXUtils.getOrAddCC3Node (charaContainer.transform.GetChild (0).gameObject)
			.runAction (CCEaseIn.act (CC3ScaleTo.actionWithDuration_scaleTo (0.3f, new Vector3 (0.001f, 0.001f, 0.001f))));
	}

	public void hideBuyChara ()
	{
		// Continues to chapter entry, then destroys the preview and restores game control.
		// hideBlurEffect runs here again directly.
		beginEnterChooseLevel ();
		foreach (Transform tran in charaContainer.transform) {
			Destroy (tran.gameObject);
		}
		UserInteractionHandler.getInstance ().changeGameControl (true, this);
		buyCharaContainer.SetActive (false);
		charaContainer.SetActive (false);
		CrystalHitScene.getInstance ().hideBlurEffect ();
	}
}
