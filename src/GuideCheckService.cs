/*
 * Decides, for a tapped scene object, whether the active tutorial guide lets the tap through, and
 * for some guides updates the guide's progress as a side effect. GuideCheckIsTrue reads the
 * current guide index, step and total length from the guide service fetched from the shared
 * service factory. It then branches on the index and, within it, on the step and the tapped
 * object's name or its parent's name. Several branches call SetGuideStep, SetGuideIndex(-1),
 * AddRecycleList or RemoveRecycleList on that same service, so one check can change what the next
 * check sees.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds no state of its own; every check reads and writes the guide service, so any instance gives
/// the same answer for the same service state.
/// </summary>
public class GuideCheckService : IGuideCheckService
{
	public GuideCheckService ()
	{
	}
	#region 引导条件检测
	/// <summary>
	/// Guides the check is true.
	/// </summary>
	/// <returns><c>true</c>, if check is true was guided, <c>false</c> otherwise.</returns>
	/// <param name="obj">Object.</param>
	public bool GuideCheckIsTrue(GameObject obj)
	{
		// Index, step and length are read once on entry, so writes made below through servic, such
		// as SetGuideStep(4), take effect only on the next call, not later in this one.
		IGuideService servic = ServiceFactory.SharedFactory.GetGuideService ();
		int index = servic.GetGuideIndex();
		int step = servic.GetGuideStep();
		// Length is used only by the three trailing checks that count back from the end of the
		// guide list.
		int length = servic.GetGuideLength();

		// This name is checked before the index, so it is accepted at every index and step,
		// including -1.
		if (obj.name == "1-ConversationContioner")
		{
			return true;
		}

		// 防止误点生成活动按钮
		if (index == -1)
		{
			// Several branches below set the index to -1 when the player taps off the expected
			// path, and this check then lets every tap through.
			return true;
		}
		
		// 加载场景1开始新手引导
		if (index == 0)
		{
			// 开启新手引导    必经引导 请勿随意修改这里
			if (step == 0 && obj.name == "StartButtom") 
			{
				return true;
			}
			            
			// 地图界面的选关界面引导
			else if (step == 1 && obj.name == "pushmap")
			{
				return true;
			}
			// 选完关卡进入游戏界面引导
			else if (step == 2 && obj.name == "EverThingIsRunBecauseInGame")
			{
				return true;
			}
			// 回主界面激活对话选项
			else if (step == 3)
			{
				// Step 3 accepts any tap, and a tap on ReturnUI also moves the stored step to 4,
				// so the next check lands in the step 4 branch, where only ReturnUI passes.
				if(obj.name == "ReturnUI")
				{
					servic.SetGuideStep(4);
				}
				return true;
			}
			// 回主界面游戏数据保存界面
			else if (step == 4)
			{
				if(obj.name == "ReturnUI")
				{
					return true;
				}
			}
			// 数据保存引导
			else if (step == 5 )
			{
				if(obj.name == "DataRecord")
				{
					return true;
				}
			}
			// 数据保存引导
			else if (step == 6 )
			{
				if(obj.name == "0-GoOn")
				{
					return true;
				}
			}

		}
		
		// 寻路成功引导
		else if (index == 1) {
			// Index 1 accepts every object at every step.
			return true;
		}
		// 允许领取自动奖励引导
		else if (index == 2) {

			// Both outcomes return true, so index 2 accepts any object at any step.
			if (step == 0 && obj.name == "ensure_0"){
				return true;		
			}
			return true;
		}
		// 奖励物品列表
		else if (index == 3) {

			// Each step from 0 to 8 allows exactly one object name, and a step outside that range
			// or a different name falls to the return false at the end. Example: at step 6,
			// "2-TaskBookButton" returns true, but the same object at step 5 returns false because
			// step 5 expects "0-GoOn".
			if (step == 0 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 2 && obj.name == "0-StartButtom(normal)"){
				return true;		
			}
			else if (step == 3 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 4 && obj.name == "DataRecord"){
				return true;		
			}
			else if (step == 5 && obj.name == "0-GoOn"){
				return true;		
			}
			else if (step == 6 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 7 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			// 领取奖励引导
			else if (step == 8 && obj.name == "ensure"){
				return true;		
			}
		}
		// 推关前进入强化页面
		else if (index == 4) {
			
			// Indexes 4 through 10 follow the same shape as index 3: one expected name per step,
			// with no writes to the guide service.
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "5_Use"){
				return true;		
			}
			else if (step == 2 && obj.name == "Return"){
				return true;		
			}
			else if (step == 3 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 4 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 5 && obj.name == "ensure"){
				return true;		
			}

		}
		// 推关前进入商店页面
		else if (index == 5 ) {
			
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "0-StartButtom(normal)"){
				return true;		
			}
			else if (step == 2 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 3 && obj.name == "DataRecord"){
				return true;		
			}
			else if (step == 4 && obj.name == "0-GoOn"){
				return true;		
			}
			else if (step == 5 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 6 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 7 && obj.name == "ensure"){
				return true;		
			}
			
		}
		// 鑽石换金币引导
		else if (index == 6 ) {
			
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "0_CoinOnce"){
				return true;		
			}
			else if (step == 2 && obj.name == "3-ensure"){
				return true;		
			}
			else if (step == 3 && obj.name == "Return"){
				return true;		
			}
			else if (step == 4 && obj.name == "0"){
				return true;		
			}
			else if (step == 5 && obj.name == "10-Select"){
				return true;		
			}
			else if (step == 6 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 7 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 8 && obj.name == "ensure"){
				return true;		
			}
			
		}
		// 网络失效引导
		else if (index == 7 ) {
			
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "0-StartButtom(normal)"){
				return true;		
			}
			else if (step == 2 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 3 && obj.name == "SaveData"){
				return true;		
			}
			else if (step == 4 && obj.name == "0-GoOn"){
				return true;		
			}
			else if (step == 5 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 6 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 7 && obj.name == "ensure"){
				return true;		
			}
			
		}
		// 进入剧情界面引导
		else if (index == 8 ) {
			
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "0"){
				return true;		
			}
			else if (step == 2 && obj.name == "0_Update"){
				return true;		
			}
			else if (step == 3 && obj.name == "4"){
				return true;		
			}
			else if (step == 4 && obj.name == "1_confirm"){
				return true;		
			}
			else if (step == 5 && obj.name == "Return"){
				return true;		
			}
			else if (step == 6 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 7 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 8 && obj.name == "ensure"){
				// Steps 8 and 9 both expect an object named ensure.
				return true;		
			}
			else if (step == 9 && obj.name == "ensure"){
				return true;		
			}
			
		}
		// 宠物进化
		else if (index == 9 ) {
			
			if (step == 0 && obj.name == "2-GoToDoButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "0"){
				return true;		
			}
			else if (step == 2 && obj.name == "1_Evalution"){
				return true;		
			}
			else if (step == 3 && obj.name == "-1"){
				return true;		
			}
			else if (step == 4 && obj.name == "13-EvolutionSelect"){
				return true;		
			}
			else if (step == 5 && obj.name == "Confirm"){
				return true;		
			}
			else if (step == 6 && obj.name == "Return"){
				return true;		
			}
			else if (step == 7 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 8 && obj.name == "3-GetRewardButton"){
				return true;		
			}
			else if (step == 9 && obj.name == "ensure"){
				return true;		
			}
			else if (step == 10 && obj.name == "ensure"){
				return true;		
			}
			
		}
		// 进入arena界面，开始引导
		else if (index == 10 ) {
			
			if (step == 0 && obj.name == "Return"){
				return true;		
			}
			else if (step == 1 && obj.name == "0"){
				return true;		
			}
			else if (step == 2 && obj.name == "10-Select"){
				return true;		
			}
			else if (step == 3 && obj.name == "ensure"){
				return true;		
			}
			else if (step == 4 && obj.name == "2-BadgeButton"){
				return true;		
			}
			else if (step == 5 && obj.name == "GoToChallange"){
				return true;		
			}
			else if (step == 6 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 7 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 8 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 9 && obj.name == "ReturnUI"){
				return true;		
			}
			else if (step == 10 && obj.name == "3_ensure"){
				return true;		
			}
			else if (step == 11 && obj.name == "2-ConfirmButton"){
				return true;		
			}
			else if (step == 12 && obj.name == "1"){
				return true;		
			}
			else if (step == 13 && obj.name == "10-Select"){
				return true;		
			}
			else if (step == 14){
				// Step 14 accepts any object, and steps above 14 fall through to return false.
				return true;		
			}
			
		}
		// arena界面，继续接受挑战
		else if (index == 11 ) {
			
			// Because && binds tighter than ||, this reads (step == 0 && name == "GoToChallange")
			// || name == "ReturnUI", so an object named ReturnUI passes at every step of index 11.
			if (step == 0 && obj.name == "GoToChallange" || obj.name == "ReturnUI"){
				return true;		
			}
			else if (step == 1 && obj.name == "GoToChallange" ){
				return true;		
			}
			else if (step == 2 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 3 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 4 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
	
		}
		// 剧情界面，继续接受任务
		else if (index == 12 ) {
			
			if (step == 0 && (obj.name == "ensure" || obj.name == "Close")){
				return true;		
			}
			else if (step == 1 && obj.name == "EventButtom"){
				return true;		
			}
			else if (step == 2 && obj.transform.parent.name == "MyDailyEvent"){
				return true;		
			}
			else if (step == 3 && obj.name == "2_All"){
				return true;		
			}
			else if (step == 4 && obj.name == "StartButtom"){
				return true;		
			}
			else if (step == 5 && obj.name == "StartButtom"){
				return true;		
			}
			else if (step == 6 && obj.name == "StartButtom"){
				return true;		
			}
			else if (step == 7 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 8 && obj.name == "EverThingIsRunBecauseInGame"){
				return true;		
			}
			else if (step == 9 && obj.name == "0-GoOn"){
				return true;		
			}
			else if (step == 10 && obj.name == "0-GoOn"){
				return true;		
			}
			else if (step == 11){
				// Step 11 accepts any object, and later steps fall to return false.
				return true;		
			}
			
		}
		// 欢迎返回10引导完成
		else if (index == 14 ) {
			// Index 14 accepts every tap. Index 13 has no branch of its own and can only pass
			// through the length-based checks at the end.
			return true;
		}
		// 宠物界面28引导
		else if (index == 15 ) {
			
			if (step == 0 && obj.name == "3-ensure"){
				return true;		
			}
			else if (step == 1 && obj.name == "PetButtom"){
				return true;		
			}
			else if (step == 2 && obj.name == "9_EquipButton"){
				return true;		
			}
			else if (step == 3 && obj.name == "14-BuyButton"){
				return true;		
			}
			else if (step == 4 ){
				return true;		
			}
			
		}
		// 宠物界面29引导
		else if (index == 16 ) {
			
			if (step == 0 && obj.name == "3--Upgrade"){
				return true;		
			}
			
		}
		// 主界面30引导
		else if (index == 17 ) {
			
			if (step == 0 && obj.name == "2-EventMatketButton"){
				return true;		
			}
			
		}
		// 商店界面31引导
		else if (index == 18 ) {
			
			// Both the object name and its parent's name must match, so an 8-UpgradeButton under
			// any parent other than one named "0" is refused.
			if (step == 0 && obj.name == "8-UpgradeButton" && obj.transform.parent.name == "0"){
				return true;		
			}
			
		}
		// 欢迎返回32引导
		else if (index == 19 ) {
			if(obj.name == "0_Update")
			{
				// SetIsFirstLigtGuide(41) is called on a freshly fetched guide service, and the
				// tap passes whether or not the name matched.
				ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(41);
			}
			return true;
		}
		// 新手引导33完成
		else if (index == 20 ) {
			return true;
		}
		// 强化道具引导
		else if(index == 21)
		{
			if(obj.name == "-1")
			{
				// Recycle-list pattern shared by indexes 21, 24, 26, 27, 29, 30, 32, 36, 37 and
				// 41. The expected tap on the guide's last step, GetGuideIndexLength(index) - 1,
				// removes the index from the recycle list. The expected tap on an earlier step
				// changes nothing, and any other tap adds the index; the tap is accepted in every
				// case. Example: if GetGuideIndexLength(21) were 3, a "-1" tap at step 2 would
				// remove 21, while the same tap at step 1 would do nothing.
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 无效操作
		else if(index == 22)
		{
			return true;
		}
		// 兑换引导
		else if(index == 23)
		{
			if(obj.name == "0_CoinOnce")
			{
				// Unlike index 21, the expected tap removes the index at any step, with no
				// last-step check.
				servic.RemoveRecycleList(index);
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 解锁界面4秒
		else if(index == 24)
		{
			if(obj.name == "butOnlockPetButton")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 进入弹窗引导序号39
		else if(index == 25)
		{
			return true;
		}
		// 任务界面39引导
		else if(index == 26)
		{
			// The expected object is identified by its parent being MyWeekEvent or MyDailyEvent,
			// so any child of either counts.
			if(obj.transform.parent.name == "MyWeekEvent" || obj.transform.parent.name == "MyDailyEvent")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 选关界面序号41
		else if(index == 27)
		{
			if(obj.name == "EventButtom")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 输赢序号42
		else if(index == 28)
		{
			if (step == 0)
			{
				// At step 0, any tap other than StartButtom clears the guide (index -1) and adds
				// 28 to the recycle list.
				if(obj.name != "StartButtom")
				{
					servic.SetGuideIndex(-1);
					servic.AddRecycleList(index);
				}
			}
			else if(step == 1)
			{
				// At step 1, StartButtom removes 28 from the recycle list, and any other tap
				// clears the guide without adding to the list. Steps above 1 change nothing, and
				// every tap passes.
				if(obj.name == "StartButtom")
				{
					servic.RemoveRecycleList(index);
				}
				else
				{
					servic.SetGuideIndex(-1);
				}
			}
			return true;
		}
		// 挑战回合胜利序号43
		else if(index == 29)
		{
			if(obj.name == "2-BadgeButton")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 推图败北序号44
		else if(index == 30)
		{
			if(obj.name == "GoToChallange")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 数据切换引导45
		else if(index == 31)
		{
			return true;
		}
		// 排名引导
		else if(index == 32)
		{
			if(obj.name == "1" && obj.transform.parent.name == "PlayerCardInfo")
			{
				// Both the name "1" and a parent named PlayerCardInfo are required before the
				// last-step removal applies, and anything else adds 32 to the list.
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 挑战成功升级界面
		else if(index == 33)
		{
			return true;
		}
		// 挑战奖励界面
		else if(index == 34)
		{
			return true;
		}
		else if(index == 35)
		{
			return true;
		}
		// 点击人物图片自动增加体力
		else if(index == 36)
		{
			if (obj.transform.name == "PlayerButtom") 
			{
				if (step == servic.GetGuideIndexLength(index) - 1)
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		//  点击进化
		else if(index == 37)
		{
			if (obj.transform.name == "1_Evalution") 
			{
				if (step == servic.GetGuideIndexLength(index) - 1)
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 进入PVP界面
		else if(index == 38)
		{
			if(step == 0)
			{
				// Unlike index 28, the expected step 0 tap returns at once without touching the
				// service, and a step of 2 or more falls through to return false.
				if(obj.name == "go")
				{
					return true;
				}
				servic.SetGuideIndex(-1);
				servic.AddRecycleList(index);
				return true;
			}
			else if(step == 1)
			{
				// At step 1 the expected tap removes 38 from the recycle list, and any other tap
				// only clears the guide.
				if(obj.name == "0-StartButtom(normal)")
				{
					servic.RemoveRecycleList(index);
					return true;
				}
				servic.SetGuideIndex(-1);
				return true;
			}

		}
		// 完成一次挑战返回
		else if(index == 39)
		{
			if(step == 0)
			{
				// Same shape as index 28, except that step 1 expects pushmap instead of
				// StartButtom.
				if(obj.name != "StartButtom")
				{
					servic.SetGuideIndex(-1);
					servic.AddRecycleList(index);
				}
			}
			else if(step == 1)
			{
				if(obj.name == "pushmap")
				{
					servic.RemoveRecycleList(index);
				}
				else
				{
					servic.SetGuideIndex(-1);
				}
			}
			return true;
		}
		// 成就动画
		else if(index == 40)
		{
			return true;
		}
		// 除去过场动画引导
		else if(index == 41)
		{
			if(obj.name == "0_Update")
			{
				if (step == servic.GetGuideIndexLength(index) - 1) 
				{
					servic.RemoveRecycleList(index);
				}
			}
			else
			{
				servic.AddRecycleList(index);
			}
			return true;
		}
		// 去除召唤引导
		else if(index == 42)
		{
			if(obj.name == "RecruitButtom")
			{
				// The expected tap removes 42 from the recycle list at any step. Any other tap
				// clears the guide but, unlike index 28, does not add 42 to the list.
				servic.RemoveRecycleList(index);
			}
			else
			{
				servic.SetGuideIndex(-1);
			}
			return true;
		}

		// 去除返回引导
		else if(index == 43)
		{
			return true;
		}
		// 去除返回引导(pvp)
		else if(index == 44)
		{
			// Same logic as index 28, with StartButtom expected at both steps.
			if(step == 0)
			{
				if(obj.name != "StartButtom")
				{
					servic.SetGuideIndex(-1);
					servic.AddRecycleList(index);
				}
			}
			else if(step == 1)
			{
				if(obj.name == "StartButtom")
				{
					servic.RemoveRecycleList(index);
				}
				else
				{
					servic.SetGuideIndex(-1);
				}
			}
			return true;
		}
		// 去除滚动条
		else if(index == 45)
		{
			return true;
		}
		//  选择任务
		else if(index == 46)
		{
			if(obj.name == "EventButtom")
			{
				// Same logic as index 42, with EventButtom as the expected object.
				servic.RemoveRecycleList(index);
			}
			else
			{
				servic.SetGuideIndex(-1);
			}
			return true;
		}
		// 宠物点击变成刷新
		else if(index == 47)
		{
			// Only steps 0 and 1 are checked, and a mismatch or any other step falls to return
			// false.
			if( step == 0 && obj.name == "0")
			{
				return true;
			}
			else if(step == 1 && obj.name == "10-Select")
			{
				return true;
			}
		}
		// 推图点击变成刷新
		else if(index == 48)
		{
			if( step == 0  && obj.name == "CheacPointIcon_teacher_now_4")
			{
				return true;
			}
			else if(step == 1 && obj.name == "go_5")
			{
				return true;
			}
			else if(step == 2 && obj.name == "0")
			{
				return true;
			}
			else if(step == 3 && obj.name == "10-Select")
			{
				return true;
			}
			else if(step == 4)
			{
				// Step 4 accepts any object.
				return true;
			}
		}
		else if(index == 49)
		{
			return true;
		}
		else if(index == 50)
		{
			return true;
		}
		else if(index == 51)
		{
			return true;
		}
		else if(index == 52)
		{
			return true;
		}

		// 主界面引导结束 检测对话进入引导结束引导
		else if (index == length - 1) {
			
			// The three checks against length are reached only when the index matched none of the
			// fixed values above, so they apply only when length - 1, length - 2 or length - 3
			// equals an index with no branch of its own. Example: with a length of 16, index 13
			// equals length - 3, and every tap passes.
			if (step == 0 && obj.name == "2-TaskBookButton"){
				return true;		
			}
			else if (step == 1 && obj.name == "3-GetRewardButton") {	
				return true;
				
			}			
		}
		
		// 判断识别对话显示引导结束引导
		else if (index == length - 2) {
			// Only step 0 with 2-TaskBookButton passes here, and every other step is refused.
			if (step == 0 && obj.name == "2-TaskBookButton"){
				return true;		
			}
		}
		
		// 结束引导
		else if (index == length-3) {
			return true;
		}
		// Reached when a branch matched the index but not the expected step and name, or when no
		// branch matched the index; the tap is blocked.
		return false;
	}
	
	

	
	
	#endregion
	
	#region 不知道什么时候用到
	private void MissionComplete(){
	}
	#endregion
}
