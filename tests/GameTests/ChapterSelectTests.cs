/*
 * Each test seeds saved progress through the model and starts the game with startGame. It then
 * drives the chapter screen with the GameTest helpers for taps, drags and frame advances, and
 * checks the scene, the chapter cards and the saved values. A test that needs a second start calls
 * EngineStandIn.Reset and seeds its data again before startGame. Tap and drag coordinates are
 * fixed screen points, so they must follow any change to where buttons and cards sit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start and the chapter-select screen, driven through the example host's scene and the
/// simulated pointer. The current card is at the screen's centre (512 384).
/// </summary>
public class ChapterSelectTests : GameTest
{
	/// <summary>
	/// "0KDIelfnet2" holds stars for chapter 0, so the first card reads 3 of 45 (15 levels at
	/// setup.txt's starsPerLevel of 3) and the total is 3. The loop then plays every loaded sound
	/// and checks that each reaches the one-shot player under its own name.
	/// </summary>
	[Fact]
	public void StartLoadsTablesAndSoundsUnlocksTheFirstChapterAndShowsChapterSelect()
	{
		model.changeData_intValue("0KDIelfnet2", 3);
		CrystalHitScene scene = startGame();

		Assert.Equal(7, Config.getInstance().sounds.count);
		Assert.Equal(3, Config.getInstance().charaInfos.Count);
		Assert.Equal(1, model.getIntData(ZENNEMEXGameModel.kDataName_UnlockedChapterPrefix + 0));
		Assert.True(chapters.gameObject.activeInHierarchy);
		Assert.Equal(0, scene.currentChapIND);
		CharpterSelect first = chapters.chapterSelects[0].GetComponent<CharpterSelect>();
		Assert.Equal("Chapter 1", text(first.charTitle));
		Assert.Equal("The Meadow", text(first.charName));
		Assert.Equal("3/45", text(first.stars));
		Assert.Equal("3", scene.totalStarNum.text);
		foreach (BeanSound sound in Config.getInstance().sounds)
		{
			SoundManager_JW.getInstance().playConcurrent(sound.name);
			Assert.Equal(sound.name, oneShots.lastOneShot.name);
		}
	}

	/// <summary>
	/// With three chapters unlocked the start lands on index 2. The camera's local z sits at minus
	/// five per chapter index: -10 here, -5 on chapter 1 and 0 on chapter 0. Card 3 is locked and
	/// card 1 is not.
	/// </summary>
	[Fact]
	public void SwipesScrollToAChapterAndTheScreenFollows()
	{
		unlockChapters(3);
		model.changeData_intValue("1KDIelfnet0", 2);
		CrystalHitScene scene = startGame();
		Transform camera = scene.mainCamera.transform;
		// gotoLastChapter: the newest unlocked chapter
		Assert.Equal(2, scene.currentChapIND);
		Assert.InRange(camera.localPosition.z, -10.5f, -9.5f);
		Assert.False(chapters.chapterSelects[3].GetComponent<Button3D>().isFunctional);
		Assert.True(chapters.chapterSelects[1].GetComponent<Button3D>().isFunctional);

		// A short swipe that starts and ends on a card is a pan: it opens nothing.
		drag(512, 530, 384);
		frames(3);
		Assert.False(chapters.buyCharaContainer.activeSelf);
		Assert.InRange(camera.localPosition.z, -10.5f, -9.5f);

		// This longer drag moves back one chapter, plays "pageshift" and puts chapter 1's backdrop
		// below.
		drag(512, 592, 600);
		frames(3);
		Assert.Equal(1, scene.currentChapIND);
		Assert.InRange(camera.localPosition.z, -5.5f, -4.5f);
		CharpterSelect second = chapters.chapterSelects[1].GetComponent<CharpterSelect>();
		Assert.Equal("Chapter 2", text(second.charTitle));
		Assert.Equal("2/45", text(second.stars));
		Assert.Equal("pageshift", oneShots.lastOneShot.name);
		Assert.Equal("chapterbg1", scene.backDropBelow.GetComponent<Image>().sprite.name);
		// Scrolled part way back, the previous chapter's backdrop fades in above.
		camera.localPosition = new Vector3(camera.localPosition.x, camera.localPosition.y, -4);
		frames(Frame);
		Image above = scene.backDropAbove.GetComponent<Image>();
		Assert.Equal("chapterbg0", above.sprite.name);
		Assert.InRange(above.color.a, 0.3f, 0.5f);

		// With the screen locked to chapter 0, this drag ends there and the camera returns to z 0.
		chapters.lockToOneChapter(0);
		drag(512, 312, 600);
		frames(2);
		Assert.Equal(0, scene.currentChapIND);
		Assert.InRange(camera.localPosition.z, -0.5f, 0.5f);

		// The chapter-5 button jumps there and offers it.
		chapters.unlockOneChapter();
		tap(896, 653);
		frames(4);
		Assert.Equal(4, scene.currentChapIND);
		Assert.True(scene.buyChapter5UI.activeSelf);
	}

	/// <summary>
	/// Owning C76 makes C12 the gift. Its energy of 12 equals getEnergyNumFromLevel(2) for C12's
	/// colstLevel of 2 (see DataTests), and C12 is saved as owned with 100.
	/// </summary>
	[Fact]
	public void TappingAChapterGivesTheNextCharacterAndSelectingItGoesToLevelSelect()
	{
		model.changeData_intValue(ZENNEMEXGameModel.kHaveCharacterNameKeyPrefix + "C76", 100);
		CrystalHitScene scene = startGame();

		tap(512, 384);
		Assert.True(chapters.buyCharaContainer.activeSelf);
		Assert.Equal("C12", chapters.charaContainer.transform.GetChild(0).name);
		Assert.Equal("Bolt", text(chapters.charaName));
		Assert.Equal("12", text(chapters.maxEnNum));
		Assert.Equal("+10%", text(chapters.speedPercentText));
		Assert.Equal("New character unlocked!", GameLauncher.getInstance().message.text);
		Assert.Equal(100, model.getIntData(ZENNEMEXGameModel.kHaveCharacterNameKeyPrefix + "C12"));

		// One frame passes before the choose tap. Half a second after it, the chapter screen and
		// dark background are off and level select is on, still at chapter 0.
		frames(1);
		tap(282, 115);
		Assert.Equal("C12", ZENNEMEXUtils.getChosenCharacter());
		frames(0.5f);
		Assert.False(chapters.gameObject.activeSelf);
		Assert.True(scene.levelSelectScene.gameObject.activeSelf);
		Assert.False(scene.darkBG.activeSelf);
		Assert.Equal(0, scene.currentChapIND);
	}

	/// <summary>
	/// After closing at (742, 115), C76 is owned, the card has shrunk to a scale of 0.001 and level
	/// select opens anyway.
	/// </summary>
	[Fact]
	public void GiftCardBranches()
	{
		CrystalHitScene scene = startGame();
		// Closing keeps the character but does not choose it.
		tap(512, 384);
		frames(1);
		tap(742, 115);
		frames(0.5f);
		Assert.Equal(100, model.getIntData(ZENNEMEXGameModel.kHaveCharacterNameKeyPrefix + "C76"));
		Assert.Equal(0.001f, chapters.buyCharaContainer.transform.localScale.x, 4);
		Assert.True(scene.levelSelectScene.gameObject.activeSelf);

		// With every character owned the tap goes straight on.
		EngineStandIn.Reset();
		// Every charaInfos entry is marked owned before the restart, so no gift remains.
		foreach (BeanCharaDetail chara in Config.getInstance().charaInfos)
		{
			model.changeData_intValue(ZENNEMEXGameModel.kHaveCharacterNameKeyPrefix + chara.fileName, 100);
		}
		scene = startGame();
		tap(512, 384);
		Assert.False(chapters.buyCharaContainer.activeSelf);
		Assert.True(scene.levelSelectScene.gameObject.activeSelf);
	}

	/// <summary>
	/// Five unlocked chapters put a gold lock on the fifth card, idling in "lockstay", and show the
	/// unlock button.
	/// </summary>
	[Fact]
	public void GoldLockIdlesUntilBoughtAndOpensOnTheWayToLevelSelect()
	{
		unlockChapters(5);
		CrystalHitScene scene = startGame();
		CharpterSelect fifth = chapters.chapterSelects[4].GetComponent<CharpterSelect>();
		Assert.True(fifth.goldLock.activeSelf);
		Assert.True(fifth.goldLock.GetComponent<Animation>().IsPlaying("lockstay"));
		Assert.True(chapters.unlockC5Btn.activeSelf);

		// "lockopen" is playing within 0.1 s. 1.7 s later the lock has shrunk to 0.01 and is
		// hidden, and the screen is on level select at index 4.
		fifth.removeGoldLock();
		frames(0.1f);
		Assert.True(fifth.goldLock.GetComponent<Animation>().IsPlaying("lockopen"));
		frames(1.7f);
		Assert.Equal(0.01f, fifth.goldLock.transform.localScale.x, 3);
		Assert.False(fifth.goldLock.activeSelf);
		Assert.Equal(4, scene.currentChapIND);
		Assert.True(scene.levelSelectScene.gameObject.activeSelf);

		EngineStandIn.Reset();
		// Saving 1 under kStarUnlockChapter_PreFix + 4 makes the next start show neither the lock
		// nor the unlock button.
		model.changeData_intValue(ZENNEMEXGameModel.kStarUnlockChapter_PreFix + 4, 1);
		startGame();
		Assert.False(chapters.chapterSelects[4].GetComponent<CharpterSelect>().goldLock.activeSelf);
		Assert.False(chapters.unlockC5Btn.activeSelf);
	}
}
