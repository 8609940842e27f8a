/*
 * Declares game enums for task kinds, skill kinds, tool kinds, pay state, obstacle moves, lateral
 * position and QTE mode. No member has an explicit value, so each enum counts up from 0 in
 * declared order.
 */
using UnityEngine;

public enum TaskType {
	MAIN_TASK,
	DAILY_TASK,
	BADGE_TASK,
	EVENT_MILESTONE_TASK,
	SKILL_TASK,
	ACHIEVEMENT_TASK,

}

public enum SkillType{
	PERMANNTE_SKILL,
	TASK_SKILL,
	TIME_SKILL,
}

public enum SkillFiredType {
	EXP_UP,
	COIN_UP,
	FLY_ENERGY_UP,
	SCORE_MULTI_UP,
	SCORE_COUNT_UP,
	SCORE_KPI_UP,
}

public enum PAY_STATE {
	MARKET_DIAMOND_BUY,
	REBIRTH,
	NONE,
}

public enum JumpOrSlideObstacles {
	JUMPOVER,
	SLIDEOVER,
}

/// <summary>
/// Eight tool kinds, SHIELD = 0 through LIFE_RELAY = 7; ToolPerManetSkillType below has its own
/// separate ordering.
/// </summary>
public enum TOOL_TYPE {
	SHIELD,
	DIE_RUSH,
	MAGNET,
	ENLARGE,
	DOULE_COIN,
	MYSTERIOUS_BOX,
	SCORE_MULTIPLIER_UP,
	LIFE_RELAY,
}

public enum ToolPerManetSkillType {
	COIN_UP,
	SCORE_UP,
	EXP_UP,
	MAGNET_EFFECT,
	SHIED_EFFECT,
	DOUBLECOIN_EFFECT,
	ENLARGE_EFFECT,
	TOOL_TIME_UP,
}

public enum StarStatus {
	NORMAL,
	SELECTED,
	TEAM,
}

public enum LeftRightStatus {
	LEFT,
	RIGHT,
	MIDDLE,
}

/// <summary>
/// NORMAL = 2 and SPLIT = 3 sit between the LEFT1/RIGHT1 pair and the LEFT2 onward pairs, so the
/// values do not follow the numbers in the names.
/// </summary>
public enum RoadLeftRightStatus {
	LEFT1,
	RIGHT1,
	NORMAL,
	SPLIT,
	LEFT2,
	RIGHT2,
	LEFT3,
	RIGHT3,
	LEFT4,
	RIGHT4,
	LEFT5,
	RIGHT5,
	TBD,
}


/// <summary>
/// Declared internal, so only code in the same assembly can use it, unlike the public enums above.
/// </summary>
internal enum QTEMode {
	QTE_LEFT,
	QTE_RIGHT,
	QTE_MID,
	NOT_QTE,
	QTE_FINISH,
}
//END QTE LOGIC
