/*
 * Checks Button3D, the CC3Node action runner with its sequences, repeats, eases and stop,
 * AutoAnimate and ZENNEMEXNavigatingCamera. Button tests press the chapter cards of a started game
 * through screen points; the rest build bare nodes, run actions on them and step time with frames.
 * Expected values are traced from each node's starting transform.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The 3D button, the action runner, AutoAnimate and the navigating camera.
/// </summary>
public class NodeTests : GameTest
{
	private static CC3Node node(string name)
	{
		return new GameObject(name).AddComponent<CC3Node>();
	}

	[Fact]
	public void ButtonAnimatesAndFiresOnAReleaseOverItself()
	{
		startGame();
		Transform card = chapters.chapterSelects[0].transform;
		// (512, 384) lands on the first chapter card: holding squashes its y scale to 0.2 within
		// 0.2 s with the press sound, and releasing over it springs back, plays the up sound and
		// opens buyCharaContainer.
		press(512, 384, true);
		frames(0.2f);
		Assert.Equal(0.2f, card.localScale.y, 3);
		Assert.Equal("3dbuttonpress", oneShots.lastOneShot.name);
		press(512, 384, false);
		frames(0.2f);
		Assert.Equal(1, card.localScale.y, 3);
		Assert.Equal("3dbuttonup", oneShots.lastOneShot.name);
		Assert.True(chapters.buyCharaContainer.activeSelf);
	}

	[Fact]
	public void ButtonReleasedElsewhereOtherAnimationsAndLockedButtons()
	{
		startGame();
		Button3D button = chapters.chapterSelects[0].GetComponent<Button3D>();
		press(512, 384, true);
		press(512, 600, true);
		press(512, 600, false);
		frames(0.2f);
		Assert.False(chapters.buyCharaContainer.activeSelf);
		Assert.Equal(1, button.transform.localScale.y, 3);

		// BoradButton tilts 15° on x instead of squashing, and DButton squashes to 0.8; each press
		// is released off the card so neither fires.
		button.aniType = eButtonAniType.BoradButton;
		press(512, 384, true);
		frames(0.2f);
		Assert.Equal(15, button.transform.localEulerAngles.x, 1);
		press(512, 600, false);
		frames(0.2f);
		button.aniType = eButtonAniType.DButton;
		press(512, 384, true);
		frames(0.2f);
		Assert.Equal(0.8f, button.transform.localScale.y, 3);
		press(512, 600, false);

		// The next chapter is locked: greyed, and deaf to taps.
		Button3D locked = chapters.chapterSelects[1].GetComponent<Button3D>();
		Mesh mesh = locked.GetComponent<MeshFilter>().mesh;
		Assert.Equal(0.85f, mesh.colors[0].r, 3);
		// Locked cards are greyed: the expected green is 0.85 × (0.299 + 0.2935 + 0.0228) ≈ 0.523,
		// and setting isFunctional brings that channel back to 0.5.
		Assert.Equal(0.85f * (0.299f + 0.5f * 0.587f + 0.2f * 0.114f), mesh.colors[1].g, 3);
		int shots = oneShots.oneShotCount;
		// An unchanged oneShotCount shows the tap on the locked card makes no sound.
		tap(896, 384);
		Assert.Equal(shots, oneShots.oneShotCount);
		locked.isFunctional = true;
		Assert.Equal(0.5f, mesh.colors[1].g, 3);
	}

	[Fact]
	public void SequenceEasesWaitsAndCallsAndRepeatsRunUntilStopped()
	{
		CrystalHitScene scene = new GameObject("scene").AddComponent<CrystalHitScene>();
		scene.darkBG = new GameObject("dark");
		CC3Node card = node("card");
		// Several actions passed to runAction run one after another: a 0.4 s scale with
		// ease-out-back, a 0.5 s wait, then the call. At 0.2 s the overshoot puts x past 2, at
		// 0.45 s it rests at 2 with darkBG still on, and by 0.95 s the call has turned it off.
		card.runAction(CCEaseOutBack.act(CC3ScaleTo.actionWithDuration_scaleTo(0.4f, new Vector3(2, 2, 2))),
			CCDelayTime.actionWithDuration(0.5f),
			CCCallFunc.actionWithTarget_selector(scene, "hideBlurEffect"));
		frames(0.2f);
		Assert.True(card.scale.x > 2);
		frames(0.25f);
		Assert.Equal(2, card.scale.x, 4);
		Assert.True(scene.darkBG.activeSelf);
		frames(0.5f);
		Assert.False(scene.darkBG.activeSelf);

		CC3Node wheel = node("wheel");
		// 90° per second, repeated: after 2.5 s the wheel is at 225°, and after stopAllActions it
		// stays there.
		wheel.runAction(new CC3RotateBy(1, new Vector3(0, 0, 90)).repeatForever());
		frames(2.5f);
		Assert.Equal(225, wheel.rotation.z, 1);
		wheel.stopAllActions();
		frames(0.5f);
		Assert.Equal(225, wheel.rotation.z, 1);
	}

	[Fact]
	public void EveryActionTypeReachesItsTarget()
	{
		CC3Node[] nodes = new CC3Node[12];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = node("n" + i);
			// Every node starts at scale 2 and position (1, 1, 1), so To and By actions end apart:
			// MoveTo reaches x 3, MoveBy x 4; ScaleBy gives (6, 2, 1), ScaleTo (3, 1, 0.5); the 2D
			// CCRotateBy of 90 ends at z 270; three repeats of +1 take nodes[7] from 1 to 4.
			nodes[i].transform.localScale = new Vector3(2, 2, 2);
			nodes[i].transform.localPosition = new Vector3(1, 1, 1);
		}
		Image image = nodes[8].gameObject.AddComponent<Image>();
		Text label = nodes[9].gameObject.AddComponent<Text>();
		Animation animation = nodes[10].gameObject.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { name = "walk", length = 1 }, "walk");
		nodes[0].runAction(CC3MoveTo.actionWithDuration_moveTo(0.5f, new Vector3(3, 0, 0)));
		nodes[1].runAction(CC3MoveBy.actionWithDuration_moveBy(0.5f, new Vector3(3, 0, 0)));
		nodes[2].runAction(CCMoveBy.actionWithDuration_position(0.5f, new Vector2(0, -1)));
		nodes[3].runAction(CC3ScaleBy.actionWithDuration_scaleBy(0.5f, new Vector3(3, 1, 0.5f)));
		nodes[4].runAction(CC3ScaleTo.actionWithDuration_scaleTo(0.5f, new Vector3(3, 1, 0.5f)));
		nodes[5].runAction(CCRotateBy.actionWithDuration_angle(0.5f, 90));
		nodes[6].runAction(CC3RotateTo.actionWithDuration_rotateTo(0.5f, new Vector3(0, 40, 0)));
		nodes[7].runAction(CCRepeatForever.actionWithAction_times(CC3MoveBy.actionWithDuration_moveBy(0.1f, new Vector3(1, 0, 0)), 3));
		nodes[8].runAction(CCFadeTo.actionWithDuration_FadeTo(0.5f, 0.25f));
		nodes[9].runAction(CCTintTo.actionWithDuration_color(0.5f, new Color(1, 0, 0)));
		// By the second check nodes[10] is at x 2: the zero-time move after the animate has
		// already run.
		nodes[10].runAction(CC3Animate.actionWithAnimateName("walk", 2), CC3MoveBy.actionWithDuration_moveBy(0, new Vector3(1, 0, 0)));
		// A repeat of an action that takes no time runs once a frame.
		nodes[11].runAction(CCRepeatForever.actionWithAction_times(CC3MoveBy.actionWithDuration_moveBy(0, new Vector3(1, 0, 0)), 3));
		frames(2 * Frame);
		Assert.Equal(3, nodes[11].location.x, 4);
		Assert.True(animation.IsPlaying("walk"));
		frames(0.6f);

		Assert.Equal(3, nodes[0].location.x, 4);
		Assert.Equal(4, nodes[1].location.x, 4);
		Assert.Equal(0, nodes[2].location.y, 4);
		Assert.Equal(new Vector3(6, 2, 1), nodes[3].scale);
		Assert.Equal(new Vector3(3, 1, 0.5f), nodes[4].scale);
		Assert.Equal(270, nodes[5].rotation.z, 1);
		Assert.Equal(40, nodes[6].rotation.y, 1);
		Assert.Equal(4, nodes[7].location.x, 4);
		Assert.Equal(0.25f, image.color.a, 4);
		Assert.Equal((1f, 0f, 1f), (label.color.r, label.color.g, label.color.a));
		Assert.Equal(2, nodes[10].location.x, 4);
		Assert.Equal(4, nodes[11].location.x, 4);

		CC3Animate.restoreAnimtaionFor(nodes[10].gameObject, "walk");
		animation.Play("walk");
		frames(Frame);
		// After restoreAnimtaionFor, a later Play leaves walk at time 0 and not playing one frame
		// on.
		Assert.Equal((0f, false), (animation["walk"].time, animation.IsPlaying("walk")));

		// Rotate-to turns the short way: from -10 to 20 it passes 5, not 185.
		CC3Node dial = node("dial");
		dial.rotation = new Vector3(0, -10, 0);
		dial.runAction(CC3RotateTo.actionWithDuration_rotateTo(0.5f, new Vector3(0, 20, 0)));
		frames(0.25f);
		Assert.Equal(5, dial.rotation.y, 1);
	}

	[Fact]
	public void EaseCurvesByName()
	{
		string[] names = { null, "easeInQuad", "easeOutQuad", "easeInOutQuad", "easeInBack", "easeOutBack", "easeOutBounce", "easeInElastic", "easeOutElastic" };
		// Each value is x at t = 0.5 s of a 1 s move from 0 to 1: linear 0.5, in-quad 0.5² = 0.25,
		// out-quad 1 − 0.25 = 0.75, in-out-quad 0.5; the back and elastic curves land past 0 or 1
		// by the listed amounts. A null name means no easing.
		float[] halfway = { 0.5f, 0.25f, 0.75f, 0.5f, -0.0877f, 1.0877f, 0.7656f, -0.0156f, 1.0156f };
		CC3Node[] nodes = new CC3Node[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			nodes[i] = node(names[i] ?? "linear");
			CCActions move = CC3MoveTo.actionWithDuration_moveTo(1, new Vector3(1, 0, 0));
			move.easeType = names[i];
			nodes[i].runAction(move);
		}
		frames(0.5f);
		for (int i = 0; i < names.Length; i++)
		{
			Assert.Equal(halfway[i], nodes[i].location.x, 2);
		}
	}

	[Fact]
	public void AutoAnimateRunsOnEnableChainsRegistersAndStops()
	{
		CrystalHitScene scene = new GameObject("scene").AddComponent<CrystalHitScene>();
		GameObject go = inactive("auto");
		go.transform.localScale = new Vector3(2, 2, 2);
		AutoAnimate first = go.AddComponent<AutoAnimate>();
		first.animationType = eAnimationType.MoveBy;
		first.amount = new Vector3(1, 0, 0);
		first.actionDuration = 0.5f;
		// first moves +1 on x in 0.5 s after a 0.2 s delay, is registered in scene.autoAAs under
		// 7, and then starts the AutoAnimate whose sequenceIndex equals its nextSequenceIndex.
		first.DelayTime = 0.2f;
		first.sequenceIndex = 0;
		first.nextSequenceIndex = 1;
		first.triggerByCodeId = 7;
		AutoAnimate second = go.AddComponent<AutoAnimate>();
		// willAutoRun false keeps second from starting on activation; it runs only when chained,
		// scaling (2, 2, 2) by (2, 3, 1) to (4, 6, 2).
		second.willAutoRun = false;
		second.animationType = eAnimationType.ScaleBy;
		second.amount = new Vector3(2, 3, 1);
		second.actionDuration = 0.5f;
		second.sequenceIndex = 1;
		go.SetActive(true);
		Assert.Same(first, scene.autoAAs[7]);
		frames(0.1f);
		Assert.Equal(0, go.transform.localPosition.x);
		frames(0.6f);
		Assert.Equal(1, go.transform.localPosition.x, 4);
		frames(0.5f);
		Assert.Equal(new Vector3(4, 6, 2), go.transform.localScale);

		// Re-enabling restarts first from x 1: 0.4 s is the 0.2 s delay plus 0.2 of the 0.5 s
		// move, so x reaches 1 + 0.4 = 1.4, and deactivating halts it there for the next second.
		go.SetActive(false);
		go.SetActive(true);
		frames(0.4f);
		go.SetActive(false);
		frames(1);
		Assert.Equal(1.4f, go.transform.localPosition.x, 2);
	}

	[Fact]
	public void AutoAnimateTypesEasesAndRepeat()
	{
		new GameObject("scene").AddComponent<CrystalHitScene>();
		eAnimationType[] types = { eAnimationType.MoveTo, eAnimationType.RotateTo, eAnimationType.RotateBy, eAnimationType.ScaleTo, eAnimationType.MoveTo, eAnimationType.BoneAnimation };
		eMoveType[] eases = { eMoveType.None, eMoveType.None, eMoveType.None, eMoveType.None, eMoveType.EaseIn, eMoveType.None };
		AutoAnimate[] autos = new AutoAnimate[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			GameObject go = inactive("auto" + i);
			autos[i] = go.AddComponent<AutoAnimate>();
			autos[i].animationType = types[i];
			autos[i].easeType = eases[i];
			autos[i].amount = new Vector3(0, 90, 0);
		}
		// Every auto targets (0, 90, 0): MoveTo and ScaleTo land on it, RotateTo turns y to 90,
		// the repeating RotateBy reaches 225 after 2.5 s, and the EaseIn MoveTo is a quarter of
		// the way, 22.5, at 0.5 s.
		autos[2].willRepeat = true;
		Animation animation = autos[5].gameObject.AddComponent<Animation>();
		autos[5].ac = new AnimationClip { name = "wave", length = 2 };
		animation.AddClip(autos[5].ac, "wave");
		foreach (AutoAnimate auto in autos)
		{
			auto.gameObject.SetActive(true);
		}
		frames(0.5f);
		Assert.Equal(0.25f * 90, autos[4].transform.localPosition.y, 1);
		Assert.True(animation.IsPlaying("wave"));
		frames(2);
		Assert.Equal(90, autos[0].transform.localPosition.y, 3);
		Assert.Equal(90, autos[1].transform.localEulerAngles.y, 1);
		Assert.Equal(225, autos[2].transform.localEulerAngles.y, 1);
		Assert.Equal(new Vector3(0, 90, 0), autos[3].transform.localScale);
	}

	[Fact]
	public void NavigatingCameraEasesTowardItsTargets()
	{
		GameObject go = inactive("camera");
		go.AddComponent<Camera>();
		ZENNEMEXNavigatingCamera camera = go.AddComponent<ZENNEMEXNavigatingCamera>();
		camera.desCameraLocationSpeedFactor = 5;
		camera.desCameraDirectionSpeedFactor = 3;
		camera.desUniformScaleSpeedFactor = 3;
		go.SetActive(true);
		// With no target set it stays where it is.
		frames(Frame);
		Assert.Equal(5, camera.uniformScale);
		camera.desCameraLocation = new Vector3(2, 0, -10);
		camera.desCameraDirection = new Vector3(0, 60, 0);
		camera.desUniformScale = 8;
		frames(4);
		Assert.Equal(-10, camera.location.z, 1);
		Assert.Equal(2, camera.location.x, 1);
		Assert.Equal(60, camera.rotation.y, 1);
		Assert.Equal(8, camera.uniformScale, 1);

		// With speedLimit 1 the move from z -10 toward -30 has reached only about -15 after one
		// second; limitZMin then clamps it at -17.
		camera.speedLimit = 1;
		camera.desCameraLocation = new Vector3(2, 0, -30);
		frames(1);
		Assert.InRange(camera.location.z, -15.01f, -14.5f);
		camera.limitZMin = -17;
		frames(3);
		Assert.Equal(-17, camera.location.z, 3);
	}
}
