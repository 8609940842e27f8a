/*
 * Declares tool queries and changes keyed by TOOL_TYPE, covering level, duration, icon and count.
 * A separate set handles mysterious boxes, which are bought, looked up by int id, and used through
 * an active-box getter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public interface IToolService  {
	// 获取所有道具信息
	IList<ToolInGame> GetAllToolsData();

	// 获取道具等级
	int GetToolLevel (TOOL_TYPE toolType);
   
	// 升级道具
	void UpgradeLevel (TOOL_TYPE toolType);
	
	///////////////////////////////////神秘盒子接口///////////////////
	// 查询是否有神秘盒子
	MyseriousBox GetMyseriousBox(int myseriousBoxId);
	// 购买新盒子
	MyseriousBox BuyMyseriousBox ();
	// 返回当前有效盒子
	MyseriousBox GetActiveMyseriousBox();
	// 使用神迷盒子
	void UseMyseriousBox ();
	
	string [] GetNowActiveMyseriousBoxSkill ();
	/// <summary>
	/// Buys by an int index, whereas BuyMyseriousBox takes no argument and returns the box.
	/// </summary>
	void BuyMyseriousBoxIndex (int myseriousIndex);
	
	/// <summary>
	/// Both this and GetToolTimeWithoutSkill return a float for one tool type.
	/// </summary>
	float GetToolDuration (TOOL_TYPE toolType);
	
	string GetToolIcon(TOOL_TYPE toolType);
	//工具无加成延时
	float GetToolTimeWithoutSkill (TOOL_TYPE type);

	// 获取当前拥有道具数量
	int GetToolCount (TOOL_TYPE toolType);

	// 增减道具数量
	void AddToolCount (TOOL_TYPE toolType, int delta);
}
