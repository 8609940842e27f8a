/*
 * Drives the daily, main and achievement tasks through the calls the game makes, and checks
 * progress, completion, reward taking, refresh and day rollover. Each test uses the shared
 * ITaskService and IUserInfoService from ServiceFactory. Game mode is set before any KPI change,
 * because a task counts progress only in its target mode. TakeRewards copies the steps the game
 * takes when a reward is claimed: it collects each reward and then marks the task as rewarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class TaskTests : GameTest
{
	readonly ITaskService tasks;
	readonly IUserInfoService user;

	public TaskTests()
	{
		tasks = ServiceFactory.SharedFactory.GetTaskService();
		user = ServiceFactory.SharedFactory.GetUserInfoService();
	}

	/// <summary>
	/// Progress reported through OnKPIChanged counts only toward tasks whose targetMode includes
	/// the current mode.
	/// </summary>
	static void Mode(int mode) => ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(mode);

	// What TaskPageController and RewardPopUp do when a reward is taken.
	void TakeRewards(Task task)
	{
		foreach (Reward reward in task.rewards)
			ServiceFactory.SharedFactory.GetRewardService().CollectReward(reward.rewardType, reward.rewardCount);
		// Marking the task as rewarded is what clears the tip flags and blocks a second claim.
		tasks.SetTaskIsGetReward(task.id, true);
	}

	[Fact]
	public void ADailyTaskReachingItsTargetIsCompleteAndItsRewardTakenOnce()
	{
		IList<Task> today = tasks.GetTodayDailyTasks();
		// Today's four tasks are fixed: the first pays one reward code and the other three pay
		// another. Each of the four has its own type.
		Assert.Equal(new[] { "t008", "t009", "t009", "t009" }, today.Select(t => t.rewards[0].rewardType));
		Assert.Equal(new[] { 20, 10, 10 }, today.Skip(1).Select(t => t.rewards[0].rewardCount));
		Assert.Equal(4, today.Select(t => t.taskTypeForDaliy).Distinct().Count());

		Task coinTask = today[0];
		// x & -x keeps only the lowest set bit of a bit mask, so one mode the task accepts is
		// chosen. For example, 6 (binary 110) & -6 gives 2.
		Mode(coinTask.targetMode & -coinTask.targetMode);
		// Progress adds up: targetCount - 1 stays short, and adding 1 more reaches the target
		// exactly.
		tasks.OnKPIChanged(coinTask.targetType, coinTask.targetCount - 1);
		Assert.False(tasks.GetTaskIsComplete(coinTask.id));
		tasks.OnKPIChanged(coinTask.targetType, 1);
		Assert.True(tasks.GetTaskIsComplete(coinTask.id));
		Assert.Equal(coinTask.targetCount, tasks.GetTaskProgressCurrentCount(coinTask.id));
		// The tip is on while a task is complete and its reward has not been taken.
		Assert.True(tasks.GetDailyTaskTipMessage());

		TakeRewards(coinTask);
		Assert.Equal(coinTask.rewards[0].rewardCount, user.GetCoinCount());
		Assert.False(tasks.GetDailyTaskTipMessage());
		// Only one of the four rewards has been taken, so the daily set is not yet fully rewarded.
		Assert.False(tasks.CheckDailyTasksAreGetReward());

		// Once the task is complete, more KPI does not raise its count past targetCount, and the
		// task list for the day stays the same.
		tasks.OnKPIChanged(coinTask.targetType, 5);
		Assert.Equal(coinTask.targetCount, tasks.GetTaskProgressCurrentCount(coinTask.id));
		Assert.Equal(today.Select(t => t.id), tasks.GetTodayDailyTasks().Select(t => t.id));
	}

	[Fact]
	public void RefreshReplacesOnlyUnfinishedDailyTasksAndANewDayStartsAllOver()
	{
		IList<Task> today = tasks.GetTodayDailyTasks();
		Task done = today[0];
		// The first task is complete and the second has only partial progress. A refresh should
		// keep the first and replace the second.
		tasks.SetTaskIsComplete(done.id, true);
		tasks.SetTaskProgressCurrentCount(today[1].id, 1);

		tasks.RefreshDailyTasks();
		IList<Task> refreshed = tasks.GetTodayDailyTasks();
		Assert.Equal(done.id, refreshed[0].id);
		Assert.All(Enumerable.Range(1, 3), i => Assert.NotEqual(today[i].id, refreshed[i].id));
		// The replaced task loses its partial progress, and the refresh is counted.
		Assert.Equal(0, tasks.GetTaskProgressCurrentCount(today[1].id));
		Assert.Equal(1, tasks.GetDailyTaskRefreshCount());

		// Moving the saved date back one day makes the next read treat today as a new day. That
		// gives a new set of four, clears completion and resets the refresh count.
		PreviewLabs.PlayerPrefs.SetString("DAILY_TASK_DATE_KEY", DateTime.Now.Date.AddDays(-1).ToString());
		IList<Task> nextDay = tasks.GetTodayDailyTasks();
		Assert.Equal(4, nextDay.Count);
		Assert.False(tasks.GetTaskIsComplete(done.id));
		Assert.Equal(0, tasks.GetDailyTaskRefreshCount());
		Assert.True(tasks.GetCanRefreshDailyTasks());
	}

	[Fact]
	public void AMainTaskDoneInOneRunGivesItsRewardsAndTheNextStep()
	{
		Task first = tasks.GetMainTasks();
		Assert.Equal(1, tasks.GetPushMapNormalTaskStep());
		Mode(GameModeService.PUSH_MAP_MODE);
		// A main task must be finished within one run. ResetDisposableTasks wipes progress that is
		// still short of the target, here targetCount - 1, back to 0.
		tasks.OnKPIChanged(first.targetType, first.targetCount - 1);
		tasks.ResetDisposableTasks();
		Assert.Equal(0, tasks.GetTaskProgressCurrentCount(first.id));
		tasks.OnKPIChanged(first.targetType, first.targetCount);
		Assert.True(tasks.GetTaskIsComplete(first.id));

		// The game advances a main task in this order: drop the finished task from the active set,
		// step forward, then make the next task active so that it receives KPI.
		tasks.ReduceUnactiveTask(new List<int> { first.id });
		tasks.SetMainTasksStep(tasks.GetMainTasksStep() + 1);
		tasks.AddActiveTask(new List<int> { tasks.GetMainTasks().id });
		TakeRewards(first);
		Assert.Equal(first.rewards[0].rewardCount, user.GetCoinCount());
		Assert.Equal(2, tasks.GetPushMapNormalTaskStep());

		Task second = tasks.GetMainTasks();
		tasks.OnKPIChanged(second.targetType, 10);
		Assert.Equal(10, tasks.GetTaskProgressCurrentCount(second.id));
	}

	[Fact]
	public void AfterTheLastMainTaskTheNextStartStillCountsTheDailyTasks()
	{
		// Stepping past the last main task leaves GetMainTasks returning null.
		while (tasks.GetMainTasks() != null)
			tasks.SetMainTasksStep(tasks.GetMainTasksStep() + 1);
		// Clearing the static task state works like a restart. Daily tasks must still count even
		// though no main task is left.
		TaskService.ResetTaskService();
		ITaskService restarted = ServiceFactory.SharedFactory.GetTaskService();
		Task coinTask = restarted.GetTodayDailyTasks()[0];
		Mode(coinTask.targetMode & -coinTask.targetMode);
		restarted.OnKPIChanged(coinTask.targetType, 1);
		Assert.Equal(1, restarted.GetTaskProgressCurrentCount(coinTask.id));
	}

	[Fact]
	public void AnAchievementKeepsCountingAndItsNextLevelTakesOver()
	{
		Task jumps = tasks.GetAchievementTaskList()[1];
		Mode(GameModeService.NORMAL_MODE);
		// An achievement keeps counting past its target: target + 50, then + 10, gives target +
		// 60.
		tasks.OnKPIChanged(jumps.targetType, jumps.targetCount + 50);
		Assert.True(tasks.GetTaskIsComplete(jumps.id));
		Assert.True(tasks.GetAchievmentTaskTipMessage());
		tasks.OnKPIChanged(jumps.targetType, 10);
		Assert.Equal(jumps.targetCount + 60, tasks.GetTaskProgressCurrentCount(jumps.id));

		// achievementTasks2 holds the next level, at the same index as the current task in the
		// achievement list.
		Task next = TaskService.achievementTasks2[1];
		// Records the new achievement level, puts the next task into the list and removes the
		// finished one. After this, only the new task receives progress.
		tasks.SetAchievement(jumps.taskTypeForDaliy, 1);
		tasks.AddNextAchievementTask(next);
		tasks.RemoveLastAchievmentTask(jumps);
		TakeRewards(jumps);
		Assert.Equal(jumps.rewards[0].rewardCount, user.GetDiamondCount());
		Assert.Equal(next.id, tasks.GetAchievementTaskList()[1].id);
		Assert.False(tasks.GetAchievmentTaskTipMessage());

		tasks.OnKPIChanged(jumps.targetType, 10);
		// The old task stays at target + 60, and the next one starts from 0, so it shows just the
		// 10 added here.
		Assert.Equal(jumps.targetCount + 60, tasks.GetTaskProgressCurrentCount(jumps.id));
		Assert.Equal(10, tasks.GetTaskProgressCurrentCount(next.id));
	}

	[Fact]
	public void EachRewardCodeGivesWhatItNames()
	{
		IRewardService rewards = ServiceFactory.SharedFactory.GetRewardService();
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		TOOL_TYPE[] toolTypes = { TOOL_TYPE.DIE_RUSH, TOOL_TYPE.SCORE_MULTIPLIER_UP, TOOL_TYPE.LIFE_RELAY };
		// Snapshot of eight balances: five user counts plus the three tool counts.
		Func<int[]> counts = () => new[] { user.GetCoinCount(), user.GetDiamondCount(), user.GetStrengthCount(),
			user.GetFreeCoinCardCount(), user.GetFreeDiamondPetCount() }.Concat(toolTypes.Select(tools.GetToolCount)).ToArray();
		int[] before = counts();
		foreach (string code in new[] { "t008", "t009", "t010", "t011", "t014", "t001", "t002", "t003" })
			rewards.CollectReward(code, 3);
		// Collecting 3 of each of the eight codes raises every one of the eight balances by
		// exactly 3.
		Assert.Equal(before.Select(n => n + 3), counts());

		// For this code, CollectReward returns the id of the card it gave.
		Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(rewards.CollectReward("c001", 1));
		Assert.Equal(1, card.characterId);

		ITailService tails = ServiceFactory.SharedFactory.GetTailService();
		// Like a tail gift, the first collection gives tail 1 at level 1 and a second one raises
		// it to level 2. Pet 1 behaves the same way below.
		rewards.CollectReward("b001", 1);
		Assert.Equal((true, 1), (tails.GetTail(1).isBought, tails.GetTail(1).level));
		rewards.CollectReward("b001", 1);
		Assert.Equal(2, tails.GetTail(1).level);

		IPetService pets = ServiceFactory.SharedFactory.GetPetDataService();
		rewards.CollectReward("p001", 1);
		Assert.Equal((true, 1), (pets.GetPetOwnedStatus(1), pets.GetPet(1).level));
		rewards.CollectReward("p001", 1);
		Assert.Equal(2, pets.GetPet(1).level);
	}
}
