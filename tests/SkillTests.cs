/*
 * Checks how SkillService gathers skills from the line-up's cards, the used pet, the used tail and
 * an active mystery box. It also checks how these become tool durations, score, coin and exp
 * bonuses, and the breakdown rows the UI shows. Team sets the line-up, pet and tail and then calls
 * SetAllGameSkillList, which must come last: skills are taken from the set-up at that call and
 * kept until the next one, as the mystery box test shows. In these expectations typeFrom 1 goes
 * with a tail id, 2 with a pet id, 3 with a character id and 4 with a box index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
	static ServiceFactory F => ServiceFactory.SharedFactory;

	static int Card(int characterId) => F.GetCardService().CreateTargetCard(characterId, 1, 1);

	static void Team(int[] characters, int pet = -1, int tail = -1)
	{
		// Creates a level 1 card for each character and pads with -1, so fewer than three
		// characters leave the remaining slots empty.
		int[] ids = characters.Select(Card).Concat(new[] { -1, -1, -1 }).ToArray();
		F.GetLineUpService().SetTeamLineup(ids[0], ids[1], ids[2]);
		if (pet != -1)
			F.GetPetDataService().UsePet(pet);
		if (tail != -1)
			F.GetTailService().UseTail(tail);
		F.GetSkillService().SetAllGameSkillList();
	}

	[Fact]
	public void TheTeamsCardPetAndTailSkillsGiveTheirBonusesAndTheirBreakdown()
	{
		ISkillService skills = F.GetSkillService();
		Team(new[] { 6, 9, 1 }, pet: 9, tail: 14);

		Assert.Equal(2f, skills.GetPermanantSkillsUp(TOOL_TYPE.SHIELD));
		// The shield lasts its base 9 plus the skill's 2, and the die rush distance is 550 plus
		// the tail's 100.
		Assert.Equal(9f + 2f, F.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD));
		Assert.Equal(550f + 100f, F.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH));
		Assert.True(skills.GetIfcanDierushFromMyserious());

		PostGameBonusData bonus = skills.GetPostGameMultiplierDelta();
		Assert.Equal((0, 0.1f, 100, 0.1f, 0, 0f), (bonus.gameOverScoreCount, bonus.gameOverScorepercent, bonus.gameOverCoinCount,
			bonus.gameOverCoinpercent, bonus.gameOverExpCount, bonus.gameOverExppercent));

		UIScoreDetailJieSuanExtra detail = skills.GetPostGameSkillDetail();
		Assert.Equal((0.1f, 4, 3), (detail.scoreExtra, detail.scoreTopStart, detail.scoreformId));
		Assert.Equal((0.1f, 4, 3), (detail.coinExtra, detail.coinTopStart, detail.coinformId));
		Assert.Equal(0f, detail.expExtra);

		UIScroreAddData preGame = Assert.Single(skills.GetPreGameScoreMultiplierDelta());
		Assert.Equal(("s001", 0.1f, 0f), (preGame.skill.skillNumber, preGame.uiScroreAddCount, preGame.uiScroreAddPercent));

		UIScoreDetailLeftSkill shield = skills.GetTollSkillDetail(TOOL_TYPE.SHIELD);
		Assert.Equal((2, 9, "护盾时间延长2秒"), (shield.typeFrom, shield.ID, shield.description));
		UIScoreDetailLeftSkill rush = skills.GetTollSkillDetail(TOOL_TYPE.DIE_RUSH);
		Assert.Equal((1, 14), (rush.typeFrom, rush.ID));
		Assert.Equal("护盾时间延长2秒", skills.GetNowPetSkillsDes(9));
		Assert.Equal("冲刺距离增加100米", skills.GetTailSkillsDescription(14));
	}

	[Fact]
	public void ExtraSkillsAreListedWithTheirSourceAndToolSkillsShowOnTheToolTimer()
	{
		ISkillService skills = F.GetSkillService();
		Team(new[] { 1, 10 }, pet: 17);

		List<UIScoreDetailLeftSkill> rows = skills.GetLeftSkillDetail();
		Assert.Equal(new[] { (3, 1), (2, 17) }, rows.Select(r => (r.typeFrom, r.ID)));
		Assert.Equal(0.1f, skills.GetFligthStatusEnergyBottleExtraUp());

		List<GetToolPermanetSkill> magnet = skills.GetToolExtraSkill(TOOL_TYPE.MAGNET);
		Assert.Equal(new[] { (ToolPerManetSkillType.TOOL_TIME_UP, 2f), (ToolPerManetSkillType.SCORE_UP, 0.1f) },
			magnet.Select(s => (s.permanetSkillUp, s.addCount)));
		Assert.Empty(skills.GetToolExtraSkill(TOOL_TYPE.ENLARGE));
	}

	[Fact]
	public void ASkillCountsOnlyInTheGameModesOfItsMask()
	{
		ISkillService skills = F.GetSkillService();
		F.GetTailService().BuyTail(5);
		Team(new int[0], tail: 5);
		// The tail's skill does not count in UI_MODE, which GameModeService starts in; it counts
		// in NORMAL_MODE but not in EVENT_MODE.
		Assert.Equal(0f, skills.GetPermanantSkillsUp(TOOL_TYPE.ENLARGE));

		F.GetGameModeService().SetCurrentGameMode(GameModeService.NORMAL_MODE);
		Assert.Equal(2f, skills.GetPermanantSkillsUp(TOOL_TYPE.ENLARGE));
		Assert.Equal(0.2f, skills.GetEnlargeCoinExtraIncrease());
		F.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
		Assert.Equal(0f, skills.GetEnlargeCoinExtraIncrease());
	}

	[Fact]
	public void ACompanionSkillNeedsEveryCompanionInTheTeam()
	{
		ISkillService skills = F.GetSkillService();
		Team(new[] { 21 }, pet: 9);
		// Card 21 with pet 9 gives no exp bonus, while with pet 17 it gives 50 and 10%, so the
		// skill needs that companion in the team.
		Assert.Equal(0f, skills.GetPostGameMultiplierDelta().gameOverExppercent);

		Team(new[] { 21 }, pet: 17);
		PostGameBonusData bonus = skills.GetPostGameMultiplierDelta();
		Assert.Equal((50, 0.1f), (bonus.gameOverExpCount, bonus.gameOverExppercent));
	}

	[Fact]
	public void AMysteryBoxSkillCountsWhileTheBoxIsActiveWhenTheTeamIsSet()
	{
		ISkillService skills = F.GetSkillService();
		F.GetToolService().BuyMyseriousBoxIndex(0);
		Team(new int[0]);
		Assert.Equal(3f, skills.GetPermanantSkillsUp(TOOL_TYPE.SHIELD));
		Assert.True(skills.GetPerManertIsContinsKey("s040"));
		UIScoreDetailLeftSkill fromBox = skills.GetTollSkillDetail(TOOL_TYPE.SHIELD);
		Assert.Equal((4, 0), (fromBox.typeFrom, fromBox.ID));

		F.GetToolService().UseMyseriousBox();
		// Using the box does not drop its skill at once; the skill goes only when
		// SetAllGameSkillList rebuilds the list.
		Assert.Equal(3f, skills.GetPermanantSkillsUp(TOOL_TYPE.SHIELD));
		skills.SetAllGameSkillList();
		Assert.Equal(0f, skills.GetPermanantSkillsUp(TOOL_TYPE.SHIELD));
	}

	[Fact]
	public void ATaskSkillFiresEachTimeTheRunsCountersReachItsTask()
	{
		// The skill effect manager is created and started first, before any skill can fire.
		new GameObject("effects").AddComponent<SkillFireEffectmanager>();
		EngineLoop.Step();
		Player player = new GameObject("player").AddComponent<Player>();
		player.inGameStats = player.gameObject.AddComponent<InGameStats>();
		Team(new[] { 24 });

		for (int shield = 1; shield <= 6; shield++)
		{
			// Two half updates per pass make one shield; the third pass completes the task, paying
			// 200 coins and resetting its progress.
			player.inGameStats.UpdateStats(TaskService.TARGET_TYPE_SHIELD_COLLECT, 0.5f);
			player.inGameStats.UpdateStats(TaskService.TARGET_TYPE_SHIELD_COLLECT, 0.5f);
			player.inGameStats.Resolve();
			// shield / 3 uses integer division: passes 1 and 2 give 0 coins, passes 3 to 5 give
			// 200 and pass 6 gives 400, while the progress runs 1, 2, 0 and repeats.
			Assert.Equal(shield / 3 * 200, player.coin);
			Assert.Equal(shield % 3, F.GetTaskService().GetTaskProgressCurrentCount(900001));
		}
	}
}
