/*
 * Builds just enough of the game scene from bare GameObjects with UILabel children to run the
 * end-of-run flow and the score-multiplier page, then checks the numbers those components write.
 * The first test posts INGAME_GOTO_RESULT and checks the saved score, that the result screen is
 * shown, and the coin gain. The second opens the detail page and compares its labels with the game
 * data, card, pet, tail and badge services. EngineLoop.Step runs the engine's start-up calls once
 * the objects exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	static ServiceFactory F => ServiceFactory.SharedFactory;

	/// <summary>
	/// Creates a named object with a UILabel, parents it, and gives it the requested number of
	/// plain label children, so a label tree can be built in one call.
	/// </summary>
	static GameObject Node(Transform parent, int labels = 0, string name = "node")
	{
		GameObject node = new GameObject(name);
		node.AddComponent<UILabel>();
		node.transform.parent = parent;
		for (int i = 0; i < labels; i++)
			Node(node.transform);
		return node;
	}

	[Fact]
	public void TheEndOfARunHandsItsScoreAndCoinsToTheResultScreen()
	{
		F.GetPetDataService().UsePet(13);
		F.GetSkillService().SetAllGameSkillList();
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
		GameObject playingUI = new GameObject("PlayingUI");
		Node(Node(Node(new GameObject("PopUpUIRoot").transform).transform).transform, 1);
		GameObject pauseWindow = Node(null, 2, "PauseWindow");
		pauseWindow.AddComponent<BoxCollider>();
		pauseWindow.AddComponent<UIPause>();
		GameObject resultControl = Node(Node(new GameObject("ResultRoot").transform).transform, 1, "ResultControl");
		// The result panel starts hidden and its controller disabled; reaching the result must
		// turn both on.
		resultControl.transform.GetChild(0).gameObject.SetActive(false);
		ResultControl result = resultControl.AddComponent<ResultControl>();
		result.enabled = false;
		EngineLoop.Step();

		Node(new GameObject("TianguangRoot").transform, 0, "Tianguang");
		GameObject momo = new GameObject("Momo");
		Node(momo.transform, 0, "CameraTarget");
		GameObject runner = Node(momo.transform, 4, "Player");
		for (int i = 0; i < 57; i++)
			runner.AddComponent<AudioSource>();
		Player player = runner.AddComponent<Player>();
		player.score = 3000;
		player.magnetScore = 500;
		player.isUseGradeUp = true;
		player.coin = 100;
		player.doubleCoinGetCoins = 40;

		// ResultControl.Start first instantiates the PagePrefab/ConnectTimeOutpageController prefab, an engine asset not here.
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_GOTO_RESULT);
		float scoreUp = F.GetToolService().GetToolDuration(TOOL_TYPE.SCORE_MULTIPLIER_UP);
		Assert.True(scoreUp > 0);
		// Score 3000 plus magnet score 500 makes 3500, raised by the score-multiplier-up duration
		// as a percentage and cut to int; a duration of 20 would give 4200.
		Assert.Equal((int)(3500 * (scoreUp / 100 + 1)), F.GetUserInfoService().GetLatestScore());
		Assert.True(result.enabled);
		Assert.True(resultControl.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(playingUI.activeSelf);

		player.SetGetCoinInGame();
		// Coins 100 plus 20% of the 40 double-coin coins, cut to int: 100 + 8 = 108.
		Assert.Equal(100 + (int)(40 * 0.2f), F.GetUserInfoService().GetLastGameGainCion());
	}

	[Fact]
	public void TheScoreMultiplePageListsEachMembersMultiplierAndThePostGameBonus()
	{
		int[] team = new[] { 6, 9, 1 }.Select(c => F.GetCardService().CreateTargetCard(c, 1, 1)).ToArray();
		F.GetLineUpService().SetTeamLineup(team[0], team[1], team[2]);
		F.GetPetDataService().UsePet(9);
		F.GetTailService().UseTail(14);
		F.GetSkillService().SetAllGameSkillList();
		GameObject root = new GameObject("ScoreMultipleDetail");
		GameObject page = Node(root.transform);
		Node(page.transform);
		Node(page.transform);
		// Page child 2 holds the label for the base multiplier that the first assertion reads.
		Node(page.transform, 1);
		Transform parts = Node(page.transform).transform;
		Transform rows = Node(parts).transform;
		Node(rows, 4);
		Node(rows);
		Transform sums = Node(parts).transform;
		for (int i = 0; i < 3; i++)
			Node(sums, 3);
		Transform tools = Node(parts).transform;
		for (int i = 0; i < 6; i++)
			Node(tools, 3);
		Transform skills = Node(parts).transform;
		Node(skills, 1);
		Node(skills);
		ScoreMultipleDetailController detail = root.AddComponent<ScoreMultipleDetailController>();
		EngineLoop.Step();

		detail.ClickScoreMultipleDetailShow();
		string Text(Transform t) => t.GetComponent<UILabel>().text;
		Assert.True(page.activeSelf);
		Assert.Equal(F.GetUserInfoService().GetBaseScoreMultiplier().ToString("f1"), Text(page.transform.GetChild(2).GetChild(0)));
		IGameDataService data = F.GetGameDataService();
		string[] expected = team.Select(id => F.GetCardService().GetCard(id))
			.Select(c => "x" + data.GetCardScoreMultiplier(c.topStar, c.level, c.characterId).ToString("f1"))
			.Concat(new[] { "x" + data.GetPetScoreMultiplier(F.GetPetDataService().GetUsedPet().quality, 1).ToString("f1"),
				"x" + data.GetTailScoreMultiplyValue(F.GetTailService().GetUsedTail().topLevel, 1).ToString("f1"),
				"x" + F.GetBadgeService().GetBadgeScoreMultiple(1).ToString("f1") }).ToArray();
		// Rows are read from index 2 to the one before the last. Three cards, the pet, the tail
		// and the badge make six expected rows, so the controller must leave the row list with
		// nine children.
		Assert.Equal(expected, Enumerable.Range(2, rows.childCount - 3).Select(i => Text(rows.GetChild(i).GetChild(2))));
		Assert.Equal(new[] { "+10%", "+10%", "--" }, Enumerable.Range(0, 3).Select(i => Text(sums.GetChild(i).GetChild(2))));
		Assert.Equal("+2s", Text(tools.GetChild(0).GetChild(2)));
	}
}
