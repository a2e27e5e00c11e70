/*
 * Holds the scene objects the host wires in and the state that changes during play, such as the
 * current chapter index. Awake stores the instance in a static, so getInstance returns null until
 * then, and the last instance to wake wins. The show and hide methods only switch their panel
 * objects on or off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's shared state, reached through getInstance once its Awake has run.
/// </summary>
public class CrystalHitScene : MonoBehaviour {

	public Camera mainCamera;
	public GameObject thingBackGround;
	public GameObject darkBG;
	public GameObject backDropBelow;
	public GameObject backDropAbove;
	public GameObject gameOverUi;
	public GameObject buyChapter5UI;
	public SceneContainer levelSelectScene;
	public MoveingNPC mainCharacterContainer;
	public RoadStride currentRoadStride;
	public float baseMoveTime;
	[HideInInspector]
	public Text totalStarNum;
	[HideInInspector]
	public CC3Node beginRotateContainer;
	[HideInInspector]
	public Dictionary<int, AutoAnimate> autoAAs = new Dictionary<int, AutoAnimate>();
	[HideInInspector]
	public int specialGoBackToChapter = -1;
	[HideInInspector]
	public int currentChapIND;
	[HideInInspector]
	public string temCharName;

	private static CrystalHitScene INSTANCE = null;

	public static CrystalHitScene getInstance() {
		return INSTANCE;
	}

	void Awake() {
		INSTANCE = this;
	}

	public void showGameOverUi() {
		gameOverUi.SetActive(true);
	}

	public void buyChapter5() {
		buyChapter5UI.SetActive(true);
	}

	public void hideBlurEffect() {
		darkBG.SetActive(false);
	}
}
