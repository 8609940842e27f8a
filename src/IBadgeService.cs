/*
 * Contract for badge progression: level get and set, per-level multipliers and texts, the active
 * badge task id and index, and flags for task completion, challenge availability and notices.
 */
using UnityEngine;
public interface IBadgeService{

	int GetBadgeLevel();
	void SetBadgeLevel(int detal);

	float GetBadgeRequiredScoreMultiple(int badgeLevel);

	float GetBadgeScoreMultiple(int badgeLevel);

	string GetRewardDescription(int badgeLevel);

	string GetBadgeChallangeName(int badgeLevel);

	string GetNextBadgeName(int badgeLevel);

	int GetLastActiveBadgeTaskId();

	void SetLastActiveBadgeTaskId(int id);

	bool JudgeCompleteBadgeTask();

	void SetCompleteBadgeTask(bool boolean);

	bool GetCanDoBadgeChallange();

	void SetCanDoBadgeChallange(bool boolean);

	bool GetNoticeBadgeChallange();

	void SetNoticeBadgeChallange(bool boolean);

	/// <summary>
	/// These change badge state without returning anything, so callers read the outcome through the
	/// getters.
	/// </summary>
	void UpdateBadgeLock();

	void UpdateToNextBadge();

    void GetBadgeChallangeReward();

    int GetCurrentBadgeTaskActiveIndex();

    int GetCurrentBadgeActiveTaskId();
}
