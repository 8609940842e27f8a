/*
 * Declares task tracking across main, daily, badge, achievement, event-milestone and skill tasks.
 * Each task id has getter and setter pairs for its complete flag, reward flag and progress count.
 * A KPI change hook counts progress by a string target type. Tasks come back either as single Task
 * objects or as IList<Task> collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 获取，主线，日常，成就
public interface ITaskService {
	
	// 用于改变KMIndex对应Type的值，用于日常和成就KPI统计
	void OnKPIChanged(string targetType, int amount = 1);
	//添加活动中任务
	void AddActiveTask (IList<int> AddTasksIdList);
	//移除非活动中的任务
	void ReduceUnactiveTask (IList<int> ReduceTasksIdList);
	/// <summary>
	/// Event milestone tasks are added one Task at a time, while the matching remove call takes no
	/// argument.
	/// </summary>
	void AddEventMilestoneTask (Task addTask);
	/// <summary>
	/// Takes a concrete List&lt;int&gt;, whereas AddActiveTask takes an IList&lt;int&gt;.
	/// </summary>
	void AddSkillActiveTask (List<int> skilltasksid);
	void ReduceEventMilestoneTask ();
	//每天重置Task中所有未完成日常任务进度
	void ResetDisposableTasks ();
	void ResetOneTimeConditionTask ();
	
	void RemoveSkillTaskWithId (int taskid);
	//获取某个Task是否已经完成
	bool GetTaskIsComplete (int id);
	/// <summary>
	/// Complete and reward flags are bools per id, and progress is an int count per id.
	/// </summary>
	void SetTaskIsComplete (int id,  bool boolnumber);
	//获取某个Task是否已经领取奖励
	bool GetTaskIsGetReward (int id);
	void SetTaskIsGetReward (int id, bool boolnumber);
	//获取任务的进度
	int GetTaskProgressCurrentCount (int id);
	/// <summary>
	/// Takes an absolute count, while OnKPIChanged takes an amount that defaults to 1.
	/// </summary>
	void SetTaskProgressCurrentCount (int id, int count);
	
	void Initailize ();
	
	void LoadAllTasks ();
	//根据任务ID获取任务
	Task GetAssignTask (int id);
	
	/// <summary>
	/// Achievements map an int key to an int index.
	/// </summary>
	void SetAchievement (int key, int index);
	int GetAchievement (int key);
	
	//获取当天日常任务列表
	IList<Task> GetTodayDailyTasks ();
	
	//当天日常任务是否都已领取
	bool CheckDailyTasksAreGetReward ();
	
	//日常任务重置
	void RefreshDailyTasks ();
	bool GetCanRefreshDailyTasks ();
	
	//获取当天任务重置的次数
	int GetDailyTaskRefreshCount ();
	void SetDailyTaskRefreshCount (int detal);
	bool GetDailyTaskTipMessage ();
	bool GetAchievmentTaskTipMessage ();
	//获取玩家当前成就任务列表
	IList<Task> GetAchievementTaskList ();
	
	//获取玩家当前主线任务
	Task GetMainTasks ();
	//根据stepid获取主线任务
	Task GetMainTaskWithStepId (int step);
	//获取当前主线任务步骤
	int GetMainTasksStep ();
	//设置当前主线任务步骤
	void SetMainTasksStep (int detal);
	//下一个成就任务
	void AddNextAchievementTask (Task task);
	int GetPushMapNormalTaskStep ();
	void RemoveLastAchievmentTask (Task task);
	Task GetTaskWithTaskId (int taskId);
	//得到当前勋章激活了的任务
	IList<Task> GetBadgeTasks (int BadgeLevel);
	//获取主线任务,作为记录主线任务领取
	IList<Task> GetMainTask ();
	
	/// <summary>
	/// Returns an int step for a task id, the same type GetMainTasksStep returns.
	/// </summary>
	int GetTargetMainTaskStepById (int taskId);
}
