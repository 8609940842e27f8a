using UnityEngine;

// 节点枚举。换页的时候触发。
public enum NavigationStep
{
	// 主页
	HOME_PAGE,
	// 金币市场
	COIN_MARKET,
	// 钻石市场
	DIAMOND_MARKET,
	// 体力市场
	STAMINA_MARKET,
	// 头像市场
	CARD_MARKET,
	// 选择尾巴
	TAIL_PAGE,
	// 升级道具
	TOOL_UPGRADE_PAGE,
	// 购买道具
	TOOL_BUY_PAGE,
	// 道具展示
	PLAYER_PAGE,
	// 精灵图鉴
	PLAYER_BOOK_PAGE,
	// 宠物选择
	PET_PAGE,
	// 宠物图鉴
	PET_BOOK_PAGE,
	// 宠物市场
	PET_MARKET,
	// 活动展示页面
	EVENT_PAGE,
	// 活动详情
    EVENT_DETAIL_PAGE,
	// 活动和排行展示页面
	EVENT_RANK_PAGE,
	// 活动市场
	EVENT_MARKET,
	// 推图主页
	PUSH_MAP_PAGE,
	//新手引导新购买的道具
	TOOL_BUY_PAGE_NEW,
	
}
