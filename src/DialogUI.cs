/*
 * Shows an NPC's sayings one at a time as a speech bubble, then hides it and returns control to
 * the main character. showWord resets the index and calls showOneWord, which animates one bubble
 * and schedules itself again at the end of its action sequence, until the index passes the list
 * and showWordFinish runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUI : CC3Node {

	public GameObject content;
	public GameObject bg;

	FingerNPC npc;
	int wordIndex;



	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}

	public void showWord(FingerNPC fingerNpc){

		npc = fingerNpc;
		wordIndex = 0;
		
		gameObject.SetActive(true);

		showOneWord ();


	}
	
	public void showOneWord(){


		//接下来要展示第几个word
		if (wordIndex >= npc.sayings.Count) {
			showWordFinish();
			return;
		}

		string oneWord = npc.sayings [wordIndex];

		oneWord = Config.getLanFoStr (oneWord);

		// After the language lookup, each saying must split on '@' into at least three parts:
		// speaker flag, bubble size flag and text.
		string[] words = oneWord.Split ('@');


		// Clears the previous bubble's sequence so it cannot call showOneWord a second time.
		stopAllActions ();
		//位置
		if (words [0].isEqualToString ("N")) {
			gameObject.transform.SetParent(npc.gameObject.transform, false);
			gameObject.transform.localPosition = new Vector3(0.0f, 2.4f, 0.0f);
		} else {
			gameObject.transform.SetParent(CrystalHitScene.getInstance().mainCharacterContainer.gameObject.transform, false);
			gameObject.transform.localPosition = new Vector3(0.0f, 1.4f, 0.0f);
		}

		transform.eulerAngles = CrystalHitScene.getInstance().mainCamera.transform.eulerAngles;

		SoundManager_JW.getInstance ().playConcurrent ("dialoge");

		scale = new Vector3 (0.02f, 0.02f, 0.02f);

		float delayTime = 0.75f;

		// With "A", one bubble lasts 0.4+1.25+0.2+0.2 = 2.05 seconds instead of 1.55.
		if (words [1].isEqualToString ("A")) {
			bg.GetComponent<Image>().sprite = GameLauncher.getInstance().spriteSheetsDic["dialogbig"];
			delayTime = 1.25f;
		} else {
			bg.GetComponent<Image>().sprite = GameLauncher.getInstance().spriteSheetsDic["dialogsmall"];
		}

		runAction (CCSequence.actions(
			CCEaseOutBack.act(CC3ScaleTo.actionWithDuration_scaleTo(0.4f, new Vector3(1, 1, 1))),
			CCDelayTime.actionWithDuration(delayTime),
			CC3ScaleTo.actionWithDuration_scaleTo (0.2f, new Vector3(0, 0, 0)),
			CCDelayTime.actionWithDuration(0.2f),
			CCCallFunc.actionWithTarget_selector (this, "showOneWord"))
		);
		
		bg.GetComponent<Image> ().SetNativeSize ();
	
		content.GetComponent<Text> ().text = words [2];

		wordIndex ++;




	}

	public void showWordFinish(){
		// Puts the bubble back above the NPC before hiding it.
		gameObject.transform.SetParent(npc.gameObject.transform, false);
		gameObject.transform.localPosition = new Vector3(0.0f, 2.4f, 0.0f);
		gameObject.SetActive(false);
		CrystalHitScene.getInstance().mainCharacterContainer.characterCheckAction();

	}



}
