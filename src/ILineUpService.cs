/*
 * Declares lineup operations keyed by int card and slot ids, along with per-slot lock state, a
 * team number and a team score multiplier query.
 */
using UnityEngine;


public interface ILineUpService
{
	int[] GetLineUp();
	int[] GetContinuousLineUp();
	void AddToLineup(int cardId);
	void RemoveFromLineup(int cardId);
	bool isInLineup (int cardId);
	int GetCardLineupIndex(int cardId);
	void ChangeToLineup(int slotId, int cardId);
	int GetTeamNumber();
	/// <summary>
	/// Callers may omit isDetailPage, which then passes false.
	/// </summary>
	float GetTeamScoreMultiplier(bool isDetailPage = false);
	bool  GetSlotStatusIsUnLock(int slotIdx);
	void SetSlotStatusToUnLock(int slotIdx);
	void SetSlotStatusToLock(int slotIdx);
	/// <summary>
	/// four defaults to -1, so a three-argument call still passes a value for the fourth position.
	/// </summary>
	void SetTeamLineup (int one, int tow, int three, int four = -1);
}
