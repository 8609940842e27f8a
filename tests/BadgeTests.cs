/*
 * Checks badge progression against the shared task and user services. A new player starts at badge
 * level 1 with the first level-1 task active. Completing it, collecting the challenge reward and
 * advancing moves the player to level 2, which has its own task chain. The second test shows the
 * challenge stays closed when the base score multiplier is below the level's required multiple, or
 * when no task index is left.
 */
using System.Collections.Generic;
using Xunit;

public class BadgeTests : GameTest
{
	/// <summary>
	/// Assigned in the constructor. xUnit builds a new instance for each Fact, so these are read
	/// from the shared factory again for every test.
	/// </summary>
	readonly IBadgeService badge;
	readonly ITaskService tasks;

	public BadgeTests()
	{
		tasks = ServiceFactory.SharedFactory.GetTaskService();
		badge = ServiceFactory.SharedFactory.GetBadgeService();
	}

	[Fact]
	public void AWonChallengeGivesTheRewardAndTheNextLevelWithItsTaskInPlay()
	{
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		Assert.Equal(1, badge.GetBadgeLevel());
		Task first = tasks.GetBadgeTasks(1)[0];
		Assert.Equal(first.id, badge.GetCurrentBadgeActiveTaskId());
		// UpdateBadgeLock recomputes the can-do and notice flags, so it must run before either
		// flag is read. At level 1 both come back true.
		badge.UpdateBadgeLock();
		Assert.True(badge.GetCanDoBadgeChallange());
		Assert.True(badge.GetNoticeBadgeChallange());

		// Completion is recorded in the task service and the badge service separately. The reward
		// description is read before the level changes, and the diamond count must rise by the 20
		// the description names.
		tasks.SetTaskIsComplete(first.id, true);
		badge.SetCompleteBadgeTask(true);
		int diamonds = user.GetDiamondCount();
		string description = badge.GetRewardDescription(2);
		badge.GetBadgeChallangeReward();
		badge.UpdateToNextBadge();
		Assert.Equal(diamonds + 20, user.GetDiamondCount());
		Assert.Contains("钻石x20", description);
		Assert.Equal(2, badge.GetBadgeLevel());
		// After UpdateToNextBadge the challenge flag and the completion flag are cleared, so level
		// 2 starts closed until the lock is updated again.
		Assert.False(badge.GetCanDoBadgeChallange());
		Assert.False(badge.JudgeCompleteBadgeTask());

		IList<Task> levelTwo = tasks.GetBadgeTasks(2);
		Assert.Equal(0, badge.GetCurrentBadgeTaskActiveIndex());
		// The KPI is reported with the game in challenge mode. The task at active index 0 then
		// counts all 5 units of its target type.
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.CHALLANGE_MODE);
		tasks.OnKPIChanged(levelTwo[0].targetType, 5);
		Assert.Equal(5, tasks.GetTaskProgressCurrentCount(levelTwo[0].id));

		// Marking task 0 complete and re-running UpdateBadgeLock moves the active index to 1. The
		// same 5 units then land on the second level-2 task.
		tasks.SetTaskIsComplete(levelTwo[0].id, true);
		badge.UpdateBadgeLock();
		Assert.Equal(1, badge.GetCurrentBadgeTaskActiveIndex());
		tasks.OnKPIChanged(levelTwo[1].targetType, 5);
		Assert.Equal(5, tasks.GetTaskProgressCurrentCount(levelTwo[1].id));
	}

	[Fact]
	public void TheChallengeOpensOnlyAtTheRequiredScoreMultipleAndWhileTasksAreLeft()
	{
		float multiple = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier();
		badge.SetBadgeLevel(3);
		// This asserts that the player's base multiplier is below level 3's requirement, so the
		// closed challenge below comes from the score rule.
		Assert.True(multiple < badge.GetBadgeRequiredScoreMultiple(3));
		badge.UpdateBadgeLock();
		Assert.False(badge.GetCanDoBadgeChallange());

		badge.SetBadgeLevel(5);
		// Level 5 reports active index -1, meaning no task is left to play. The challenge stays
		// closed for that reason.
		Assert.Equal(-1, badge.GetCurrentBadgeTaskActiveIndex());
		badge.UpdateBadgeLock();
		Assert.False(badge.GetCanDoBadgeChallange());
	}
}
