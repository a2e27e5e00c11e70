using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: loads the tables, then the sprites and the sounds, unlocks the first chapter
/// on a fresh save, asks for the remote config and shows the first scene.
/// </summary>
public class GameLauncher : MonoBehaviour, InitialTablesFinishMessageDelegate, InitialSoundManagerFinishMessageDelegate {

	public SceneContainer firstScene;
	public Text message;
	[HideInInspector]
	public Dictionary<string, Sprite> spriteSheetsDic = new Dictionary<string, Sprite>();

	private static GameLauncher INSTANCE = null;

	public static GameLauncher getInstance() {
		return INSTANCE;
	}

	void Awake() {
		INSTANCE = this;
	}

	void Start() {
		Config.getInstance().beginIniLocalTable(this);
	}

	void InitialTablesFinishMessageDelegate.tableInitialFinish(Config config) {
		foreach (Sprite sprite in Resources.LoadAll<Sprite>("sprites")) {
			spriteSheetsDic[sprite.name] = sprite;
		}
		SoundManager_JW.getInstance().inifinishDele = this;
		SoundManager_JW.getInstance().preloadResources();
	}

	public void iniSoundManagerFinish(SoundManager_JW soundManager) {
		string firstChapter = ZENNEMEXGameModel.kDataName_UnlockedChapterPrefix + 0;
		if (!ZENNEMEXGameModel.getInstance().containsKey(firstChapter)) {
			ZENNEMEXGameModel.getInstance().changeData_intValue(firstChapter, 1);
		}
		RemoteJSONHelper remote = GetComponent<RemoteJSONHelper>();
		if (remote != null) {
			remote.getAllConf();
		}
		firstScene.showScene();
	}

	/// <summary>
	/// The table language of the system language; English when there is none for it.
	/// </summary>
	public static Languge getLangugeName() {
		switch (Application.systemLanguage) {
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified:
			return Languge.Chinese;
		case SystemLanguage.ChineseTraditional:
			return Languge.TraditionalChinese;
		case SystemLanguage.Japanese:
			return Languge.Japanese;
		case SystemLanguage.Spanish:
			return Languge.Spanish;
		case SystemLanguage.French:
			return Languge.French;
		case SystemLanguage.Korean:
			return Languge.Korean;
		default:
			return Languge.English;
		}
	}

	public void showMessage(string key) {
		message.text = Config.getLanFoStr(key);
		message.gameObject.SetActive(true);
	}
}
