// The host's part, which Unity plays in the real game: builds the scene as the Unity scene holds it,
// runs frames and feeds the pointer from commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Each run step moves the engine on by this much and sleeps (int)(Frame*1000) = 16 ms.
	/// </summary>
	const float Frame = 1f / 60;

	/// <summary>
	/// SetParent with false keeps the given localPosition relative to parent.
	/// </summary>
	static GameObject make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// A Text on a fresh child at the parent's origin.
	/// </summary>
	static Text text(string name, Transform parent)
	{
		return make(name, parent, Vector3.zero).AddComponent<Text>();
	}

	// A 3D button: a box the pointer can hit, with vertex colours that grey out when it is locked.
	static Button3D button(string name, Transform parent, Vector3 localPosition, Vector3 size)
	{
		GameObject go = make(name, parent, localPosition);
		go.AddComponent<BoxCollider>().size = size;
		// Two vertex colours give LowPolyShaderIni something to keep and grey when the button
		// locks.
		go.AddComponent<MeshFilter>().mesh = new Mesh { colors = new Color[] { Color.white, new Color(1, 0.5f, 0.2f) } };
		go.AddComponent<LowPolyShaderIni>();
		return go.AddComponent<Button3D>();
	}

	/// <summary>
	/// The scene as the Unity scene holds it, fields set on inactive objects and then activated;
	/// the tests build it too.
	/// </summary>
	public static CrystalHitScene buildScene()
	{
		// The tables are written with '.' decimals: the scripts run under the invariant number culture,
		// while the system language still follows the UI culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The root stays inactive while fields are filled in, so Awake on its components waits
		// until it is activated at the end.
		GameObject root = new GameObject("Game");
		root.SetActive(false);

		GameObject cameraGo = make("MainCamera", root.transform, new Vector3(-10, 0, 0));
		cameraGo.transform.localEulerAngles = new Vector3(0, 90, 0);
		Camera camera = cameraGo.AddComponent<Camera>();
		cameraGo.AddComponent<AudioListener>();
		cameraGo.AddComponent<ZENNEMEXNavigatingCamera>().desCameraLocationSpeedFactor = 5;

		CrystalHitScene scene = make("CrystalHitScene", root.transform, Vector3.zero).AddComponent<CrystalHitScene>();
		scene.mainCamera = camera;
		scene.baseMoveTime = 0.5f;
		make("SoundManager", root.transform, Vector3.zero).AddComponent<SoundManager_JW>();
		make("UserInteraction", root.transform, Vector3.zero).AddComponent<UserInteractionHandler>();
		GameObject startGo = make("Start", root.transform, Vector3.zero);
		GameLauncher start = startGo.AddComponent<GameLauncher>();
		startGo.AddComponent<RemoteJSONHelper>();

		scene.darkBG = make("DarkBG", root.transform, Vector3.zero);
		scene.gameOverUi = make("GameOverUI", root.transform, Vector3.zero);
		scene.buyChapter5UI = make("BuyChapter5UI", root.transform, Vector3.zero);
		scene.thingBackGround = make("ThingBackGround", root.transform, Vector3.zero);
		// These panels start hidden; the CrystalHitScene methods switch them on or off.
		foreach (GameObject panel in new[] { scene.darkBG, scene.gameOverUi, scene.buyChapter5UI, scene.thingBackGround })
		{
			panel.SetActive(false);
		}
		text("BuyChapter5Text", scene.buyChapter5UI.transform).text = "Buy chapter 5?";
		scene.backDropBelow = make("BackDropBelow", root.transform, Vector3.zero);
		scene.backDropBelow.AddComponent<Image>();
		scene.backDropAbove = make("BackDropAbove", root.transform, Vector3.zero);
		scene.backDropAbove.AddComponent<Image>();
		// Hidden until GameLauncher.showMessage sets its text and activates it.
		start.message = text("Message", root.transform);
		start.message.gameObject.SetActive(false);

		GameObject levelSelect = make("LevelSelectScene", root.transform, Vector3.zero);
		scene.levelSelectScene = levelSelect.AddComponent<SceneContainer>();
		text("LevelSelectTitle", levelSelect.transform).text = "Level select";
		// Hidden until UIEvents_SelectChapter.gogogo shows it.
		levelSelect.SetActive(false);

		// The chapter-select scene: six cards along -z, and an overlay that follows the camera.
		GameObject chapterGo = make("ChapterSelectScene", root.transform, Vector3.zero);
		// GameLauncher shows firstScene once its sounds have loaded.
		chapterGo.SetActive(false);
		start.firstScene = chapterGo.AddComponent<SceneContainer>();
		ZENNEMEXItemFlowChapterScene chapters = chapterGo.AddComponent<ZENNEMEXItemFlowChapterScene>();
		chapters.cameraStartZpos = 0;
		chapters.itemWidth = 5;
		Transform overlay = make("Overlay", chapterGo.transform, Vector3.zero).transform;
		overlay.gameObject.AddComponent<overlayFollowingUIContainer>();
		chapters.totalStarNumGo = text("TotalStars", overlay).gameObject;
		chapters.unlockC5Btn = button("UnlockChapter5Button", overlay, new Vector3(5, 3.5f, 5), new Vector3(2, 1, 0.5f)).gameObject;
		chapters.unlockC5Btn.AddComponent<UIEvents_UnlockChapter5>();

		GameObject card = make("GiftCard", overlay, new Vector3(0, 0, 5));
		chapters.buyCharaContainer = card;
		chapters.charaContainer = make("CharacterModel", card.transform, new Vector3(0, 0.5f, 0));
		chapters.charaName = text("CharacterName", card.transform).gameObject;
		chapters.maxEnNum = text("CharacterEnergy", card.transform).gameObject;
		chapters.speedPercentText = text("CharacterSpeed", card.transform).gameObject;
		button("SelectButton", card.transform, new Vector3(-3, -3.5f, 0), new Vector3(2, 1, 0.5f)).gameObject.AddComponent<UIEvents_SelectCharacter>();
		button("CloseButton", card.transform, new Vector3(3, -3.5f, 0), new Vector3(2, 1, 0.5f)).gameObject.AddComponent<UIEvents_CloseBuyChara>();

		for (int i = 0; i < 6; i++)
		{
			// Cards sit itemWidth apart along -z: with width 5, the card at index 2 is at z -10.
			Button3D cardButton = button("Chapter" + (i + 1), chapterGo.transform, new Vector3(0, 0, -i * chapters.itemWidth), new Vector3(1, 3, 3));
			GameObject cardGo = cardButton.gameObject;
			CharpterSelect select = cardGo.AddComponent<CharpterSelect>();
			select.charpterIndex = i;
			// Keys count from 0 while names count from 1: "Chapter3" has index 2 and keys ending
			// in 2.
			select.charTitleStr = "chaptitle" + i;
			select.charNameStr = "chapname" + i;
			select.bgName = "chapterbg" + i;
			select.charTitle = text("Chapter" + (i + 1) + "Title", cardGo.transform).gameObject;
			select.charName = text("Chapter" + (i + 1) + "Name", cardGo.transform).gameObject;
			select.stars = text("Chapter" + (i + 1) + "Stars", cardGo.transform).gameObject;
			cardGo.AddComponent<UIEvents_SelectChapter>();
			// Only the fifth card (index 4) gets a gold lock, with a looping "lockstay" clip and a
			// 0.5 s "lockopen" clip.
			if (i == 4)
			{
				select.goldLock = make("GoldLock", cardGo.transform, new Vector3(-0.6f, 0, 0));
				Animation lockAnimation = select.goldLock.AddComponent<Animation>();
				lockAnimation.AddClip(new AnimationClip { name = "lockstay", length = 1, wrapMode = WrapMode.Loop }, "lockstay");
				lockAnimation.AddClip(new AnimationClip { name = "lockopen", length = 0.5f }, "lockopen");
			}
			chapters.chapterSelects.Add(cardGo);
		}

		// Activation runs Awake on components of active objects, which sets the static instances;
		// the objects left inactive above wait until they are shown.
		root.SetActive(true);
		return scene;
	}

	static void Main()
	{
		CrystalHitScene scene = buildScene();
		// getInstance works here because GameLauncher.Awake ran when the root was activated.
		RemoteJSONHelper remote = GameLauncher.getInstance().GetComponent<RemoteJSONHelper>();
		// About 120 frames give the start chain of tables, sprites, sounds and the remote config
		// request time to go through before the first print.
		run(2);
		// adsConf stays null when no remote config came back.
		if (remote.adsConf != null)
		{
			Console.WriteLine("remote config: VID_P=" + remote.adsConf.VID_P + " PR=" + remote.adsConf.PR + " HOMEADS=" + remote.adsConf.HOMEADS + " platform switch=" + remote.huaweiConfigs);
		}
		else
		{
			Console.WriteLine("remote config: none (the built-in defaults apply)");
		}
		print(scene);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// Every word after the command is read as a number; a word that is not one makes
			// float.Parse throw, and too few numbers make the indexing below throw.
			float[] n = Array.ConvertAll(words[1..], w => float.Parse(w, CultureInfo.InvariantCulture));
			switch (words[0])
			{
			case "tap":
				// Press for about six frames, release, then half a second for whatever the tap
				// started.
				EngineStandIn.SetPointer(new Vector3(n[0], n[1], 0), true);
				run(0.1f);
				EngineStandIn.SetPointer(new Vector3(n[0], n[1], 0), false);
				run(0.5f);
				break;
			// Press at the start, move in ten equal one-frame steps, then release: "drag 0 0 10 5"
			// passes (1,0.5), (2,1) and so on up to (10,5).
			case "drag":
				EngineStandIn.SetPointer(new Vector3(n[0], n[1], 0), true);
				run(Frame);
				for (int step = 1; step <= 10; step++)
				{
					EngineStandIn.SetPointer(new Vector3(n[0] + (n[2] - n[0]) * step / 10, n[1] + (n[3] - n[1]) * step / 10, 0), true);
					run(Frame);
				}
				EngineStandIn.SetPointer(new Vector3(n[2], n[3], 0), false);
				run(Frame);
				break;
			case "wait":
				run(n[0]);
				break;
			default:
				Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 | wait SECONDS");
				// An unknown command prints the usage and skips the state print.
				continue;
			}
			print(scene);
		}
	}

	// Frames run in real time, as on a device, so that a web request has time to come back.
	static void run(float seconds)
	{
		// The small margin stops float rounding from adding a frame: run(0.1f) gives 6 frames,
		// run(Frame) gives 1, and run(0) gives none.
		for (float t = 0; t < seconds - 0.0001f; t += Frame)
		{
			EngineStandIn.RunFrame(Frame);
			System.Threading.Thread.Sleep((int)(Frame * 1000));
		}
	}

	static void print(CrystalHitScene scene)
	{
		// The camera z with two decimals and the chapter index, then each non-empty Text; inactive
		// texts are not listed.
		Console.WriteLine("camera z=" + scene.mainCamera.transform.localPosition.z.ToString("0.00", CultureInfo.InvariantCulture) + " chapter=" + scene.currentChapIND);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (t.text.Length > 0)
			{
				// Newlines become " / ", so each text stays on one output line.
				Console.WriteLine("  " + t.name + ": " + t.text.Replace(Environment.NewLine, " / "));
			}
		}
	}
}
