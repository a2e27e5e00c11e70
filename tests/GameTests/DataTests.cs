/*
 * These tests check the table loader Config, the saved-progress model and the ZENNEMEXUtils
 * helpers against the tables under Resources. A test that rewrites a table file on disk restores
 * it and resets in finally, so later tests read the original. Several expected numbers rest on 15
 * levels per chapter: full id 2 × 15 + 3 = 33, and 45 stars per chapter at 3 stars a level.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Config's tables, the saved progress and ZENNEMEXUtils.
/// </summary>
public class DataTests : GameTest
{
	private class TablesProbe : InitialTablesFinishMessageDelegate
	{
		/// <summary>
		/// Counts finish callbacks; after registering and reloading, exactly one call is expected.
		/// </summary>
		public int calls;
		public void tableInitialFinish(Config config) { calls++; }
	}

	/// <summary>
	/// The weighted pick's input: a dictionary a pair, keyed by the weight, holding the item.
	/// </summary>
	private static NSMutableArray weighted(params (int weight, string item)[] pairs)
	{
		NSMutableArray weights = NSMutableArray.alloc().init();
		foreach ((int weight, string item) in pairs)
		{
			NSMutableDictionary dic = NSMutableDictionary.alloc().init();
			// Weight is the key and the item the value, so pairs with equal weights still get
			// separate entries.
			dic.setObject_forKey(item, NSNumber.numberWithInt(weight));
			weights.addObject(dic);
		}
		return weights;
	}

	[Fact]
	public void ConfigReadsEveryTableAndTranslates()
	{
		Config config = Config.getInstance();
		TablesProbe probe = new TablesProbe();
		config.beginIniLocalTable(probe);
		config.setupTable = null;
		config.reloadLocalConfigs();
		Assert.Equal(1, probe.calls);

		Assert.Equal("0.5", config.setupTable.objectForKey("baseMoveTime"));
		Assert.Equal("sparkle.plist", ((BeanEffect)config.effectDicTable.objectForKey("1")).plists);
		BeanCharaDetail chara = config.charaInfos[1];
		Assert.Equal(("C12", "name_C12", 2, 0.8f, (eCBuyType)1), (chara.fileName, chara.charaName, chara.colstLevel, chara.discount, chara.buyType));
		BeanSound river = (BeanSound)config.sounds.objectAtIndex(5);
		Assert.Equal(("river", "river.wav", 0.5f, 1), (river.name, river.file, river.volumn, river.loop));
		// The name lookup holds the same object as the sounds list, not a copy.
		Assert.Same(river, config.soundsNameDic.objectForKey("river"));

		Assert.Equal("Chapter 1", Config.getLanFoStr("chaptitle0"));
		// The description comes back with Environment.NewLine between its sentences, and an
		// unknown key comes back unchanged.
		Assert.Equal("A shiny gem." + Environment.NewLine + "Worth a lot.", Config.getLanFoStr("item_gem_des"));
		Assert.Equal("no such key", Config.getLanFoStr("no such key"));
		// The language is read on each lookup, so switching systemLanguage changes the next result
		// without a reload.
		Application.systemLanguage = SystemLanguage.Japanese;
		Assert.Equal("第1章", Config.getLanFoStr("chaptitle0"));
		Application.systemLanguage = SystemLanguage.ChineseTraditional;
		Assert.Equal("博爾特", Config.getLanFoStr("name_C12"));

		// Each "key:value" pair becomes an entry keyed by NSNumber; getWeightPairArray gives one
		// single-entry dictionary per pair, in order.
		NSMutableDictionary dic = config.getDicFromConfig("1:10,2:20");
		Assert.Equal(20, ((NSNumber)dic.objectForKey(NSNumber.numberWithInt(2))).intValue());
		NSMutableArray pairs = config.getWeightPairArray("3:5,4:7");
		Assert.Equal(7, ((NSNumber)((NSMutableDictionary)pairs.objectAtIndex(1)).objectForKey(NSNumber.numberWithInt(4))).intValue());
	}

	[Fact]
	public void ConfigRejectsBadRowsAndReadsEveryLineEnding()
	{
		Config config = Config.getInstance();
		// A pair with no colon gives null here but makes getDicFromConfig throw.
		Assert.Null(config.getWeightPairArray("3:5,4"));
		Assert.Throws<ArgumentOutOfRangeException>(() => config.getDicFromConfig("1:10,2"));

		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "setup.txt");
		string original = File.ReadAllText(path);
		try
		{
			// setup.txt is rewritten with "\r\n" and then "\r" endings, and each version must
			// still give starsPerLevel 3 after a reset and reload.
			foreach (string ending in new[] { "\r\n", "\r" })
			{
				File.WriteAllText(path, original.Replace("\n", ending));
				EngineStandIn.Reset();
				config.reloadLocalConfigs();
				Assert.Equal("3", config.setupTable.objectForKey("starsPerLevel"));
			}
			// A newline after the last row is a row of one cell.
			File.WriteAllText(path, original + "\n");
			EngineStandIn.Reset();
			Assert.Throws<ArgumentOutOfRangeException>(() => config.reloadLocalConfigs());
		}
		finally
		{
			// The restore runs even when an assertion fails, since other tests load the same
			// setup.txt.
			File.WriteAllText(path, original);
			EngineStandIn.Reset();
		}
	}

	[Fact]
	public void GameModelKeepsProgressUnderTheVersionPrefixAndSavesIt()
	{
		// Setting 3 and raising by 2 gives 5. Raising the absent "fresh" by 4 starts from 0. The
		// PlayerPrefs key carries the "R106_" prefix.
		model.changeData_intValue("level", 3);
		model.changeIntData_ByIntValue("level", 2);
		model.changeIntData_ByIntValue("fresh", 4);
		Assert.Equal((5, 4), (model.getIntData("level"), model.getIntData("fresh")));
		Assert.Equal(5, PlayerPrefs.GetInt("R106_level"));
		model.changeData_doubleValue("ratio", 2.5);
		Assert.Equal((2.5, 0.0), (model.getDoubleData("ratio"), model.getDoubleData("none")));
		model.changeData_Stringdata("name", "C12");
		Assert.Equal("C12", model.getStringData("name"));
		// Storing "" keeps the key present, yet it reads back as null.
		model.changeData_Stringdata("name", "");
		Assert.True(model.containsKey("name"));
		Assert.Null(model.getStringData("name"));

		// forceKeyVersion swaps the prefix, so "level" under "T_" is a separate value; clearing
		// the override brings back the "R106_" value of 5.
		model.forceKeyVersion = "T_";
		model.changeData_intValue("level", 9);
		Assert.Equal((9, 9), (model.getIntData("level"), PlayerPrefs.GetInt("T_level")));
		model.forceKeyVersion = null;
		Assert.Equal(5, model.getIntData("level"));
		Assert.Contains("R106_level", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "playerprefs.json")));
	}

	[Fact]
	public void UtilsDoTheLevelArithmeticAndTheSharedHelpers()
	{
		Config.getInstance().reloadLocalConfigs();
		Assert.Equal(33, ZENNEMEXUtils.getLevelFullIDfrom(2, 3));
		Assert.Equal((2, 3), (ZENNEMEXUtils.getCharpterIndexFromFullLevelID(33), ZENNEMEXUtils.getLevelInChapterFromFullLevelID(33)));
		// Chapter 1 sums levels 0 to 14: 3 + 2 = 5. The 9 stored for level 15 lies outside the
		// chapter and is not counted.
		model.changeData_intValue("1KDIelfnet0", 3);
		model.changeData_intValue("1KDIelfnet14", 2);
		model.changeData_intValue("1KDIelfnet15", 9);
		Assert.Equal(5, ZENNEMEXUtils.getStarNumberOfChapter(1));
		unlockChapters(3);
		Assert.Equal(2, ZENNEMEXUtils.getNewChapid());
		// The default is C76, and reading it also stores it under kChosenCharacterNameKey.
		Assert.Equal("C76", ZENNEMEXUtils.getChosenCharacter());
		Assert.Equal("C76", model.getStringData(ZENNEMEXGameModel.kChosenCharacterNameKey));
		// Levels 1 to 4 give 4 + 4 × level (8, 12, 16, 20), and level 7 gives 8, as level 1 does.
		Assert.Equal((8, 12, 16, 20, 8), (ZENNEMEXUtils.getEnergyNumFromLevel(1), ZENNEMEXUtils.getEnergyNumFromLevel(2), ZENNEMEXUtils.getEnergyNumFromLevel(3), ZENNEMEXUtils.getEnergyNumFromLevel(4), ZENNEMEXUtils.getEnergyNumFromLevel(7)));
		// A weight-0 entry is never picked, so the result does not depend on chance.
		Assert.Equal("gem", ZENNEMEXUtils.caculateWeight_ArrayOfWeightDataSingleDicPairs(weighted((0, "never"), (3, "gem"))));
		// +x gives 90 and -y 180, so the angle turns clockwise from +y.
		Assert.Equal(90, ZENNEMEXUtils.caculateAngleFromVector(new Vector2(2, 0)), 1);
		Assert.Equal(180, ZENNEMEXUtils.caculateAngleFromVector(new Vector2(0, -1)), 1);
		// Turning (0, 1) by 90 gives (1, 0); rounding to 4 places absorbs float residue from sin
		// and cos.
		Vector2 turned = ZENNEMEXUtils.roatatX_Y_byAngle(0, 1, 90);
		Assert.Equal((1, 0), ((float)Math.Round(turned.x, 4), (float)Math.Round(turned.y, 4)));
		// (3, 4) has length 5, so x is 3 / 5 = 0.6.
		Assert.Equal(0.6f, ZENNEMEXUtils.normalizePoint(new Vector2(3, 4)).x, 4);
		// Only the last extension is cut, and a name without a dot is returned as it is.
		Assert.Equal(("a.b", "plain"), (ZENNEMEXUtils.removeFileType("a.b.png"), ZENNEMEXUtils.removeFileType("plain")));
		// 305 becomes three digit children under the first child.
		Assert.Equal(3, ZENNEMEXUtils.getNumberPNG_fromResNamePrefix(305, "digits/n").children.GetChild(0).childCount);

		CC3Billboard particle = ZENNEMEXUtils.getParticleBillBoard_withYShift(1, 2);
		Assert.Equal((2f, 0.0125f, 1), (particle.location.y, particle.scale, particle.transform.childCount));

		Sprite sprite = Resources.Load<Sprite>("sprites/dialogsmall");
		Assert.Equal((128, 64), (ZENNEMEXUtils.getTextureFromSprite(sprite).width, ZENNEMEXUtils.getTextureFromSprite(sprite).height));

		CCNode panel = CCNode.node();
		Text label = child<Text>("label", panel.transform);
		label.gameObject.AddComponent<CCNode>();
		ZENNEMEXUtils.showOrHideRender(panel.transform, false);
		Assert.False(label.enabled);
		// One frame into the 0.5 s fade-in, alpha is between 0.01 and 0.1. A 0.5 s fade-out given
		// 0.6 s leaves alpha at 0.
		ZENNEMEXUtils.fadeInThings_dur(panel, 0.5f);
		frames(Frame);
		Assert.InRange(label.color.a, 0.01f, 0.1f);
		frames(0.5f);
		ZENNEMEXUtils.fadeOutThings_dur(panel, 0.5f);
		frames(0.6f);
		Assert.Equal(0, label.color.a);

		Animation animation = panel.gameObject.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { name = "walk", length = 2 }, "walk");
		// After 0.5 s of frames the 2 s clip still reads 0.7, so the freeze holds the time instead
		// of letting it advance.
		ZENNEMEXUtils.freezeAniAtTime(panel.gameObject, 0.7f, "walk");
		frames(0.5f);
		Assert.Equal(0.7f, animation["walk"].time, 4);
	}

	[Fact]
	public void UtilsEdgeCases()
	{
		// With every weight 0 nothing can be picked, and the result is null.
		Assert.Null(ZENNEMEXUtils.caculateWeight_ArrayOfWeightDataSingleDicPairs(weighted((0, "never"), (0, "none"))));
		Assert.Equal(0, ZENNEMEXUtils.caculateAngleFromVector(Vector2.zero));
		// The number 0 gives no digit children at all, not a single "0" digit.
		Assert.Equal(0, ZENNEMEXUtils.getNumberPNG_fromResNamePrefix(0, "digits/n").children.GetChild(0).childCount);
		// With no chapters unlocked the newest chapter index is 0.
		Assert.Equal(0, ZENNEMEXUtils.getNewChapid());
	}
}
