/// <summary>
/// NORMAL and NORMAL_TEAM are pinned to 0 and 1. The rest count on from 2, so reordering them
/// shifts their values.
/// </summary>
public enum CardStatus
{
	NORMAL=0,//正常显示
	NORMAL_TEAM=1,//正常显示，增加一个显示出战角标
	NORMAL_SELECTED,//正常显示，增加一个显示选中状态
	NORMAL_TEAM_SELECTED,//正常显示，增加一个显示选中状态和出战状态
	UPGRADE_SELECTED,//正常显示，增加一个显示升级选中状态
	UPGRADE_TEAM,//升级+出战
	UPGRADE_TEAM_SELECTED,// 升级+出战+选中
	UPGRADE_CHOSE_OK,//升级确认
	UPGRADE_CHOSE_CANCEL,//升级取消
	UPGRADE_CHOSE_DISABEL,// 包含"继续使用禁止"
}

public enum BagStatus
{
	NORMAL,
	UPGRADE,
	EVOLUTION,
};
