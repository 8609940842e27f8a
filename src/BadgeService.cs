using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Badge levels start at 1. Row n of the BadgeData table is level n: name, challenge name, the team
/// score multiple needed to challenge for the next level, the score multiple the badge gives, and
/// the reward for reaching the level with its description. The challenge at a level is played on
/// that level's badge tasks of TaskService, one at a time.
/// </summary>
public class BadgeService : IBadgeService {

	static string BADGE_LEVEL_KEY = "BADGE_LEVEL_KEY";
	static string LAST_ACTIVE_BADGE_TASK_ID_KEY = "LAST_ACTIVE_BADGE_TASK_ID_KEY";
	static string COMPLETE_BADGE_TASK_KEY = "COMPLETE_BADGE_TASK_KEY";
	static string CAN_DO_BADGE_CHALLANGE_KEY = "CAN_DO_BADGE_CHALLANGE_KEY";
	static string NOTICE_BADGE_CHALLANGE_KEY = "NOTICE_BADGE_CHALLANGE_KEY";

	private IList<string[]> badgeData;

	public BadgeService ()
	{
		badgeData = new List<string[]> ();
		string[] lines = ((TextAsset)Resources.Load ("BadgeData")).text.Split ('\n');
		for (int i = 1; i < lines.Length; i++) {
			if (lines [i].Trim ().Length == 0) {
				break;
			}
			badgeData.Add (DeleteStringBlank.DeleteBlank (lines [i].Split ('\t')));
		}
	}

	public int GetBadgeLevel ()
	{
		return PlayerPrefs.GetInt (BADGE_LEVEL_KEY, 1);
	}

	public void SetBadgeLevel (int detal)
	{
		PlayerPrefs.SetInt (BADGE_LEVEL_KEY, detal, true);
	}

	public float GetBadgeRequiredScoreMultiple (int badgeLevel)
	{
		return float.Parse (badgeData [badgeLevel] [2], CultureInfo.InvariantCulture);
	}

	public float GetBadgeScoreMultiple (int badgeLevel)
	{
		return float.Parse (badgeData [badgeLevel] [3], CultureInfo.InvariantCulture);
	}

	public string GetRewardDescription (int badgeLevel)
	{
		return badgeData [badgeLevel] [6].Replace ("\\n", "\n");
	}

	public string GetBadgeChallangeName (int badgeLevel)
	{
		return badgeData [badgeLevel] [1];
	}

	public string GetNextBadgeName (int badgeLevel)
	{
		return badgeData [badgeLevel + 1] [0];
	}

	public int GetLastActiveBadgeTaskId ()
	{
		return PlayerPrefs.GetInt (LAST_ACTIVE_BADGE_TASK_ID_KEY, -1);
	}

	public void SetLastActiveBadgeTaskId (int id)
	{
		PlayerPrefs.SetInt (LAST_ACTIVE_BADGE_TASK_ID_KEY, id, true);
	}

	public bool JudgeCompleteBadgeTask ()
	{
		return PlayerPrefs.GetBool (COMPLETE_BADGE_TASK_KEY);
	}

	public void SetCompleteBadgeTask (bool boolean)
	{
		PlayerPrefs.SetBool (COMPLETE_BADGE_TASK_KEY, boolean, true);
	}

	public bool GetCanDoBadgeChallange ()
	{
		return PlayerPrefs.GetBool (CAN_DO_BADGE_CHALLANGE_KEY);
	}

	public void SetCanDoBadgeChallange (bool boolean)
	{
		PlayerPrefs.SetBool (CAN_DO_BADGE_CHALLANGE_KEY, boolean, true);
	}

	public bool GetNoticeBadgeChallange ()
	{
		return PlayerPrefs.GetBool (NOTICE_BADGE_CHALLANGE_KEY);
	}

	public void SetNoticeBadgeChallange (bool boolean)
	{
		PlayerPrefs.SetBool (NOTICE_BADGE_CHALLANGE_KEY, boolean, true);
	}

	/// <summary>
	/// Puts the level's next unfinished badge task in play, and opens the challenge (with a notice)
	/// once the team's score multiple reaches the level's requirement.
	/// </summary>
	public void UpdateBadgeLock ()
	{
		ActivateCurrentBadgeTask ();
		if (!GetCanDoBadgeChallange () && GetCurrentBadgeActiveTaskId () != -1
			&& ServiceFactory.SharedFactory.GetUserInfoService ().GetBaseScoreMultiplier () >= GetBadgeRequiredScoreMultiple (GetBadgeLevel ())) {
			SetCanDoBadgeChallange (true);
			SetNoticeBadgeChallange (true);
		}
	}

	public void UpdateToNextBadge ()
	{
		SetBadgeLevel (GetBadgeLevel () + 1);
		SetCanDoBadgeChallange (false);
		SetCompleteBadgeTask (false);
		ActivateCurrentBadgeTask ();
	}

	/// <summary>
	/// Gives the reward of the level the challenge reaches, as GetRewardDescription(level + 1)
	/// shows it.
	/// </summary>
	public void GetBadgeChallangeReward ()
	{
		string[] row = badgeData [GetBadgeLevel () + 1];
		ServiceFactory.SharedFactory.GetRewardService ().CollectReward (row [4], int.Parse (row [5]));
	}

	/// <summary>
	/// Index of the first unfinished badge task of the current level, -1 when all are done.
	/// </summary>
	public int GetCurrentBadgeTaskActiveIndex ()
	{
		ITaskService taskService = ServiceFactory.SharedFactory.GetTaskService ();
		IList<Task> tasks = taskService.GetBadgeTasks (GetBadgeLevel ());
		for (int i = 0; i < tasks.Count; i++) {
			if (!taskService.GetTaskIsComplete (tasks [i].id)) {
				return i;
			}
		}
		return -1;
	}

	public int GetCurrentBadgeActiveTaskId ()
	{
		int index = GetCurrentBadgeTaskActiveIndex ();
		if (index == -1) {
			return -1;
		}
		return ServiceFactory.SharedFactory.GetTaskService ().GetBadgeTasks (GetBadgeLevel ()) [index].id;
	}

	/// <summary>
	/// The task set in play last is taken out, and the current one taken out before it is added, so
	/// the copy TaskService put in play at its start is not counted twice.
	/// </summary>
	void ActivateCurrentBadgeTask ()
	{
		int taskId = GetCurrentBadgeActiveTaskId ();
		int lastTaskId = GetLastActiveBadgeTaskId ();
		if (taskId == -1 || taskId == lastTaskId) {
			return;
		}
		ITaskService taskService = ServiceFactory.SharedFactory.GetTaskService ();
		IList<int> reduceIds = new List<int> ();
		if (lastTaskId != -1) {
			reduceIds.Add (lastTaskId);
		}
		reduceIds.Add (taskId);
		taskService.ReduceUnactiveTask (reduceIds);
		taskService.AddActiveTask (new List<int> { taskId });
		SetLastActiveBadgeTaskId (taskId);
	}
}
