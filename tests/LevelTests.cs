/*
 * Checks how LevelManager builds its level map for the normal, push-map and challenge modes and
 * how GotoNextLevel walks its groups. It also checks how the current level resolves to pattern
 * data, the event-map check, and that GameModeService persists the current and previous mode. Each
 * level test reads the pattern strings and sets the mode before creating a LevelManager, then
 * reads its public maps directly. Helpers turn pattern name indices back into names, so the
 * expectations can be written as level names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static IGamePatternStringServer Patterns()
	{
		return ServiceFactory.SharedFactory.GetGamePatternStringServer();
	}

	/// <summary>
	/// The tests read levelMap straight after AddComponent, so the pattern strings and the mode
	/// must already be in place when the component is created.
	/// </summary>
	static LevelManager Levels(int mode)
	{
		// UIPreloader reads the string table when the game starts.
		Patterns().ReadGamePatternDatas();
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(mode);
		return new GameObject("Player").AddComponent<LevelManager>();
	}

	static string Group(LevelManager levels)
	{
		// Maps the current level back to the key of the first group whose list holds it; First
		// throws if no group does, which fails the test.
		return levels.levelGroupToLevels.First(group => group.Value.Contains(levels.GetCurrentLevel())).Key;
	}

	static string Name(int index)
	{
		return Patterns().GetObjectedNameWithIndex(index);
	}

	[Fact]
	public void TheNormalModeLoadsTheLevelMapWithItsPatternsAndStartsOverAfterTheLastGroup()
	{
		LevelManager levels = Levels(GameModeService.NORMAL_MODE);
		Assert.Equal(3, levels.levelMap.Count);
		// The first entry of group 2 lists two levels, lv_test and lv_002.
		Assert.Equal(new[] { "lv_test", "lv_002" }, levels.levelMap[2][0]);
		Assert.Equal("lv_001", Group(levels));

		string level = levels.GetCurrentLevel();
		PatternNodeDatalevelDataSwitch pattern = levels.GetCurrentLevelData("");
		Assert.Equal(level, Name(pattern.patternNodeName));
		Assert.Equal(level + "_f", Name(levels.GetCurrentLevelData("_f").patternNodeName));
		Assert.Equal("sea_lv1", Name(levels.GetCurrentLevelDataForSea("sea_lv1").patternNodeName));
		List<int> order = levels.GetPatternChilds(level);
		// Child z positions are taken in the order GetPatternChilds gives, so the next assertion
		// checks that this order runs by increasing z.
		float[] along = order.Select(i => pattern.childsDada[i].childPostionZ).ToArray();
		Assert.Equal(along.OrderBy(z => z), along);
		Assert.Equal(10f, along[0], 3);
		Assert.Equal("Coin", Name(pattern.childsDada[order[0]].childName));
		// The first child with children of its own is a group, and both of its members must name
		// Coin.
		ChildPatternNodeLevelMager group = pattern.childsDada.First(child => child.childs.Count > 0);
		Assert.Equal(new[] { "Coin", "Coin" }, group.childs.Select(child => Name(child.childName)));

		string[] groups = new string[4];
		for (int i = 0; i < 4; i++)
		{
			levels.GotoNextLevel();
			groups[i] = Group(levels);
		}
		// The first step may land in either lv_002 or lv_003; after the last group, lv_001 comes
		// round again.
		Assert.Contains(groups[0], new[] { "lv_002", "lv_003" });
		Assert.Equal(new[] { "lv_test", "lv_002", "lv_001" }, groups.Skip(1));
	}

	[Fact]
	public void APushMapLevelWithoutAMapOfItsOwnRunsTheLevelMapAndLoopsBackToItsGroup()
	{
		// Home sets the map cheat back to none each time it shows.
		PreviewLabs.PlayerPrefs.SetString(UiGuiButton.CHEAT_PUSH_MAP_LOAD_MAP, "0");
		LevelManager levels = Levels(GameModeService.PUSH_MAP_MODE);
		int task = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
		Assert.Equal(25f, LevelManager.pushMapStartDatas[task].startSpeed);
		// loopBackGroup is 1, and after four steps the run is back in lv_002 or lv_003 rather than
		// in lv_001.
		Assert.Equal(1, LevelManager.pushMapStartDatas[task].loopBackGroup);

		Assert.Equal(3, levels.levelMap.Count);
		Assert.Equal(levels.GetCurrentLevel(), Name(levels.GetCurrentLevelData("").patternNodeName));
		for (int i = 0; i < 4; i++)
		{
			levels.GotoNextLevel();
		}
		Assert.Contains(Group(levels), new[] { "lv_002", "lv_003" });
	}

	[Fact]
	public void TheChallengeRunsTheMapOfItsBadgeTask()
	{
		LevelManager levels = Levels(GameModeService.CHALLANGE_MODE);
		Assert.Single(levels.levelMap);
		Assert.Equal("lv_003_1", levels.GetCurrentLevel());
		Assert.Equal("lv_003_1", Name(levels.GetCurrentLevelData("").patternNodeName));
	}

	[Fact]
	public void AnEventMapIsTakenOnlyWhenTheLevelMapHasAllItsGroups()
	{
		// Only the second map names lv_999, which no group of the level map holds, so only that
		// map is refused.
		Assert.True(Patterns().CheackEventLevelIsContainsInLevelMap("0 0 lv_test\n0 0 lv_002"));
		Assert.False(Patterns().CheackEventLevelIsContainsInLevelMap("0 0 lv_test\n1 0 lv_999"));
	}

	[Fact]
	public void TheModeAndTheOneBeforeItAreKept()
	{
		IGameModeService modes = ServiceFactory.SharedFactory.GetGameModeService();
		Assert.Equal(GameModeService.UI_MODE, modes.GetCurrentGameMode());
		modes.SetCurrentGameMode(GameModeService.PUSH_MAP_MODE);
		modes.SetCurrentGameMode(GameModeService.NORMAL_MODE);
		modes.SetIstOpushMap(true);
		// Flush writes the prefs and ReloadFromDisk rereads them, so the new GameModeService below
		// sees only what was persisted.
		PreviewLabs.PlayerPrefs.Flush();
		PreviewLabs.PlayerPrefs.ReloadFromDisk();

		GameModeService restarted = new GameModeService();
		Assert.Equal(GameModeService.NORMAL_MODE, restarted.GetCurrentGameMode());
		Assert.Equal(GameModeService.PUSH_MAP_MODE, restarted.GetLastGameMode());
		// The flag set by SetIstOpushMap shows on the instance it was set on but not on the
		// reloaded one, so it lives only in memory.
		Assert.True(modes.GetIsLastGameModeNotSave());
		Assert.False(restarted.GetIsLastGameModeNotSave());
	}
}
