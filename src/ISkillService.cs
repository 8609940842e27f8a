using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declares skill queries that return float adjustments per tool type or flight state, pre-game and
/// post-game score data, and description strings for tail, pet and card ids. It also declares calls
/// that fire a skill either by Skill object or by task id.
/// </summary>
public interface ISkillService 
{
	/// <summary>
	/// These void calls take no arguments, so any lists they build are not returned through them.
	/// </summary>
	void SetAllGameSkillList ();
	void FireSkill (Skill skill);
	void GetAllSkillList ();
	void GetAllBuffList ();
	void ClearSkillList ();
	void FireSkillWithTaskID (int taskid);
	
	/// <summary>
	/// Takes one TOOL_TYPE value and returns a List, so one tool can yield several entries.
	/// </summary>
	List<GetToolPermanetSkill> GetToolExtraSkill (TOOL_TYPE toolType);
	/// <summary>
	/// Looks up by a string key rather than by the int ids used elsewhere.
	/// </summary>
	bool GetPerManertIsContinsKey (string keySkillNumber);
	//结算后中用到的技能
	PostGameBonusData GetPostGameMultiplierDelta ();
	List<UIScroreAddData> GetPreGameScoreMultiplierDelta ();
	float GetPermanantSkillsUp (TOOL_TYPE type);
	float GetFligthStatusEnergyBottleExtraUp ();
	float GetFligthStatusEnergyConsumptionDown ();
	float GetFligthStatusCoinGetAddPercent ();
	float GetDoubleCoinExtraPercent ();
	float GetEnlargeCoinExtraIncrease ();
	bool GetIfcanDierushFromMyserious ();
	
	UIScoreDetailJieSuanExtra GetPostGameSkillDetail ();
	List<UIScoreDetailLeftSkill> GetLeftSkillDetail ();
	UIScoreDetailLeftSkill GetTollSkillDetail (TOOL_TYPE  type);
	float GetMagnetScoreExtraIncrease ();
	//获取尾巴技能的描述
	string GetTailSkillsDescription (int currentTailID);
	string GetNowPetSkillsDes (int currentPetID);
	string GetNowClicleCardSkillsDes (int currentCardID);
	string GetNowClicleCardSkillsDesInTujian (int currentCharcterID);
}
