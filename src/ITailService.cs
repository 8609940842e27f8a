/*
 * Declares tail operations keyed by int tail id, including a skill check that takes both a tail id
 * and a skill id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface ITailService {
	
	// 获取所有尾巴
	IList<Tail> GetAllTails();
	
	// 检查是否有某个技能，例如：你的尾巴是否有短导弹发射倒计时减半的技能。
	bool HasSkill(int tailId, int skillId);
	
	
	// 获取当前使用的尾巴
	Tail GetUsedTail();

	//买尾巴
	void BuyTail (int tailId);
	
	// 给尾巴
	void GiveTail(int tailId);

	// 使用尾巴
	void UseTail(int tailId);
	
	// 升级尾巴
	void UpgradeTail(int tailId);
	
	// 获取尾巴
	Tail GetTail(int tailId);
	/// <summary>
	/// Skill lists come back as string arrays, for the tail in use or for a given id.
	/// </summary>
	string [] GetNowUsedTailSkills ();
	string [] GetNowClicleTailSkillsWithID (int id);
}
