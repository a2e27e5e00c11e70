/*
 * Drives pieces of a level, mostly in a scene that startGame has built and settled: the dialog
 * bubble, sinking and floating river logs, bridge heights, the camera-following overlay, the item
 * panel, the begin node and translated messages. Components that need their fields in Awake are
 * added to an object made by inactive, filled in, then activated. Time moves through frames and
 * input through tap.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pieces of a level and the scene's small parts, in the started game.
/// </summary>
public class LevelTests : GameTest
{
	[Fact]
	public void DialogShowsEachSayingInTurnAndThenHandsBackToThePlayer()
	{
		CrystalHitScene scene = startGame();
		// The dialog's second saying parents itself to this container, and the walk clip added
		// below should stop while that saying shows.
		scene.mainCharacterContainer = MovingNPCLoader.loadMovingNpcByName("C76", "Characters");
		Animation walk = scene.mainCharacterContainer.softBody.gameObject.AddComponent<Animation>();
		walk.AddClip(new AnimationClip { name = "walk", length = 1 }, "walk");
		FingerNPC npc = new GameObject("npc").AddComponent<FingerNPC>();
		npc.sayings.Add("npc_hello");
		npc.sayings.Add("npc_river");
		// Built inactive so content and bg are in place before DialogUI's Awake; one frame after
		// activation the dialog has hidden itself.
		GameObject go = inactive("dialog");
		DialogUI dialog = go.AddComponent<DialogUI>();
		dialog.content = child<Text>("content", go.transform).gameObject;
		dialog.bg = child<Image>("bg", go.transform).gameObject;
		go.SetActive(true);
		frames(Frame);
		Assert.False(go.activeSelf);

		// The first saying sits on the NPC at local y 2.4 with the small background, and its key
		// npc_hello comes out as the English text.
		dialog.showWord(npc);
		Assert.Same(npc.transform, go.transform.parent);
		Assert.Equal(2.4f, go.transform.localPosition.y, 4);
		Assert.Equal("Hello!", text(dialog.content));
		Assert.Equal("dialogsmall", dialog.bg.GetComponent<Image>().sprite.name);
		Assert.Equal("dialoge", oneShots.lastOneShot.name);
		// By 1.6 s the second saying has replaced it, moved onto the main character at y 1.4 with
		// the big background.
		frames(1.6f);
		Assert.Same(scene.mainCharacterContainer.transform, go.transform.parent);
		Assert.Equal(1.4f, go.transform.localPosition.y, 4);
		Assert.Equal("Mind the river.", text(dialog.content));
		Assert.Equal("dialogbig", dialog.bg.GetComponent<Image>().sprite.name);
		Assert.False(walk.IsPlaying("walk"));
		// At 3.7 s in all the dialog has closed, gone back to the NPC, and walking plays again.
		frames(2.1f);
		Assert.False(go.activeSelf);
		Assert.Same(npc.transform, go.transform.parent);
		Assert.True(walk.IsPlaying("walk"));
		// A second dialog starts again from the first saying.
		dialog.showWord(npc);
		Assert.Equal((true, "Hello!"), (go.activeSelf, text(dialog.content)));
	}

	/// <summary>
	/// Sets scene.currentRoadStride before activating the log, because the log is expected to add
	/// itself to that stride's refreshLevelDeles list.
	/// </summary>
	private static RiverLog riverLog(CrystalHitScene scene, bool willSink)
	{
		scene.currentRoadStride = new GameObject("road").AddComponent<RoadStride>();
		GameObject go = inactive("log");
		go.transform.localEulerAngles = new Vector3(0, 0, 30);
		RiverLog log = go.AddComponent<RiverLog>();
		log.actionBeginDelay = 1;
		log.willSink = willSink;
		log.floatingBody = new GameObject("body");
		log.floatingBody.transform.SetParent(go.transform, false);
		go.SetActive(true);
		return log;
	}

	[Fact]
	public void RiverLogTurnsBobsSinksAndRestarts()
	{
		CrystalHitScene scene = startGame();
		RiverLog log = riverLog(scene, true);
		// 0.4 s is still inside actionBeginDelay of 1 s: the 30° angle is unchanged while the body
		// already sits just above y 0.
		frames(0.4f);
		Assert.Same(log, scene.currentRoadStride.refreshLevelDeles[0]);
		Assert.Single(scene.currentRoadStride.refreshLevelDeles);
		Assert.Equal(30, log.transform.localEulerAngles.z, 2);
		Assert.InRange(log.floatingBody.transform.position.y, 0.001f, 0.1f);
		frames(0.6f);
		// One turn takes baseMoveTime * 10 = 5 s.
		Assert.Equal(30 + 36, log.transform.localEulerAngles.z, 1);
		// A sinking log loops lavariver; the floating log in the next test loops river instead.
		Assert.Contains(SoundManager_JW.getInstance().GetComponents<AudioSource>(), s => s.loop && s.clip.name == "lavariver");

		log.sink();
		// After sink the log deactivates within 1.6 s; refreshLevel brings it back with its
		// starting 30° and the body at y 0.
		frames(1.6f);
		Assert.False(log.gameObject.activeSelf);
		scene.currentRoadStride.refreshLevel();
		Assert.True(log.gameObject.activeSelf);
		Assert.Equal(30, log.transform.localEulerAngles.z, 2);
		Assert.Equal(0, log.floatingBody.transform.position.y, 4);
	}

	[Fact]
	public void FloatingLogIgnoresSinkAndPlaysTheRiver()
	{
		CrystalHitScene scene = startGame();
		RiverLog log = riverLog(scene, false);
		frames(0.6f);
		log.sink();
		frames(2);
		Assert.True(log.gameObject.activeSelf);
		Assert.InRange(log.floatingBody.transform.position.y, -0.1f, 0.1f);
		Assert.Contains(SoundManager_JW.getInstance().GetComponents<AudioSource>(), s => s.loop && s.clip.name == "river");
	}

	[Fact]
	public void BridgeReadsItsHeights()
	{
		GameObject go = inactive("bridge");
		Bridge bridge = go.AddComponent<Bridge>();
		bridge.heights = "1.5,0,-2";
		// Parsed on activation from the comma-separated string with '.' decimals: "1.5,0,-2" gives
		// 1.5, 0 and -2.
		go.SetActive(true);
		Assert.Equal(new[] { 1.5f, 0, -2 }, bridge.floatYShifts);
	}

	[Fact]
	public void OverlayFollowsTheMainCamera()
	{
		CrystalHitScene scene = startGame();
		GameObject overlay = new GameObject("overlay");
		overlay.AddComponent<overlayFollowingUIContainer>();
		scene.mainCamera.transform.position = new Vector3(1, 2, 3);
		frames(Frame);
		Assert.Equal(scene.mainCamera.transform.position, overlay.transform.position);
		Assert.Equal(2, overlay.transform.position.y);
		Assert.Equal(scene.mainCamera.transform.rotation.eulerAngles, overlay.transform.rotation.eulerAngles);
	}

	[Fact]
	public void ItemPanelShowsTheItemAndItsTapMovesOnToGameOver()
	{
		CrystalHitScene scene = startGame();
		GameObject panel = scene.thingBackGround;
		// Placed and given a collider and Button3D so that the tap at (512, 115) below lands on
		// the panel.
		panel.transform.localPosition = new Vector3(0, -3.5f, 0);
		panel.AddComponent<BoxCollider>();
		panel.AddComponent<Button3D>();
		closeThingBackGround close = panel.AddComponent<closeThingBackGround>();
		close.itemname = child<Text>("name", panel.transform).gameObject;
		close.des = child<Text>("des", panel.transform).gameObject;
		close.setNameAndDes("item_gem_name", "item_gem_des");
		panel.SetActive(true);
		Assert.Equal("Gem", text(close.itemname));
		// Carriage returns are dropped so the two-line description compares the same whichever
		// line ending the table uses.
		Assert.Equal("A shiny gem.\nWorth a lot.", text(close.des).Replace("\r", ""));

		tap(512, 115);
		Assert.False(panel.GetComponent<Button3D>().enabled);
		Assert.False(panel.activeSelf);
		Assert.True(scene.gameOverUi.activeSelf);
	}

	[Fact]
	public void BeginNodeRegistersItself()
	{
		CrystalHitScene scene = startGame();
		BeginNode begin = new GameObject("begin").AddComponent<BeginNode>();
		Assert.Same(begin, scene.beginRotateContainer);
	}

	[Fact]
	public void MessagesAreTranslatedInTheSystemLanguage()
	{
		// On a French system the host still reads the tables' '.' decimals, and the texts are French.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		// The engine is reset again after the culture change so startGame loads the tables under
		// fr-FR; the discount 0.8 read from charaInfos[1] shows decimals still parse.
		EngineStandIn.Reset();
		startGame();
		Assert.Equal(0.8f, Config.getInstance().charaInfos[1].discount);
		Assert.Equal("Chapitre 1", text(chapters.chapterSelects[0].GetComponent<CharpterSelect>().charTitle));
		// showMessage reads Application.systemLanguage on each call, so the same key gives English
		// text and then French.
		Application.systemLanguage = SystemLanguage.English;
		GameLauncher.getInstance().showMessage("unlockcharacter");
		Assert.True(GameLauncher.getInstance().message.gameObject.activeSelf);
		Assert.Equal("New character unlocked!", GameLauncher.getInstance().message.text);
		Application.systemLanguage = SystemLanguage.French;
		GameLauncher.getInstance().showMessage("unlockcharacter");
		Assert.Equal("Nouveau personnage débloqué !", GameLauncher.getInstance().message.text);

		SystemLanguage[] system = { SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional, SystemLanguage.Japanese, SystemLanguage.Spanish, SystemLanguage.Korean, SystemLanguage.Unknown };
		Languge[] table = { Languge.Chinese, Languge.TraditionalChinese, Languge.Japanese, Languge.Spanish, Languge.Korean, Languge.English };
		// Each system language maps to the Languge at the same index, with Unknown falling back to
		// English.
		for (int i = 0; i < system.Length; i++)
		{
			Application.systemLanguage = system[i];
			Assert.Equal(table[i], GameLauncher.getLangugeName());
		}
	}
}
