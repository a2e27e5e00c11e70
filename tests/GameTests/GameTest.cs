using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game is built on singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine and an empty save, in English, with the config host
/// pointed at a closed port on this machine.
/// </summary>
public abstract class GameTest
{
	protected const float Frame = 1f / 60;

	protected GameTest()
	{
		EngineStandIn.Reset();
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Application.systemLanguage = SystemLanguage.English;
		ZENNEMEXGameModel.getInstance().forceKeyVersion = null;
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://config.example=http://127.0.0.1:9");
	}

	protected static void frames(float seconds)
	{
		for (float t = 0; t < seconds - 0.0001f; t += Frame)
		{
			EngineStandIn.RunFrame(Frame);
		}
	}

	/// <summary>
	/// The scene of the example host, started and settled.
	/// </summary>
	protected static CrystalHitScene startGame()
	{
		CrystalHitScene scene = Program.buildScene();
		frames(3);
		return scene;
	}

	protected static ZENNEMEXItemFlowChapterScene chapters
	{
		get { return GameLauncher.getInstance().firstScene.GetComponent<ZENNEMEXItemFlowChapterScene>(); }
	}

	protected static ZENNEMEXGameModel model
	{
		get { return ZENNEMEXGameModel.getInstance(); }
	}

	protected static void unlockChapters(int count)
	{
		for (int i = 0; i < count; i++)
		{
			model.changeData_intValue(ZENNEMEXGameModel.kDataName_UnlockedChapterPrefix + i, 1);
		}
	}

	/// <summary>
	/// An object that is not yet active, so that its fields can be set before its Awake.
	/// </summary>
	protected static GameObject inactive(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		return go;
	}

	protected static T child<T>(string name, Transform parent) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	protected static string text(GameObject go)
	{
		return go.GetComponent<Text>().text;
	}

	protected static AudioSource oneShots
	{
		get { return SoundManager_JW.getInstance().GetComponents<AudioSource>()[1]; }
	}

	protected static void press(float x, float y, bool pressed)
	{
		EngineStandIn.SetPointer(new Vector3(x, y, 0), pressed);
		EngineStandIn.RunFrame(Frame);
	}

	protected static void tap(float x, float y)
	{
		press(x, y, true);
		press(x, y, false);
	}

	/// <summary>
	/// Press, ten moves of one frame each, release.
	/// </summary>
	protected static void drag(float fromX, float toX, float y)
	{
		press(fromX, y, true);
		for (int step = 1; step <= 10; step++)
		{
			press(fromX + (toX - fromX) * step / 10, y, true);
		}
		press(toX, y, false);
	}
}
