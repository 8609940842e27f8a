/*
 * Drives one achievement row: RefreshAchievementTask fills the row from the task service and
 * stores task type, task id, reward type and reward count in the names of the row and its
 * children, and GetAchievementTask parses those names back to claim the reward. A claim raises the
 * achievement level, swaps the claimed task for the next one in the matching list and carries its
 * progress over. MyButton.isFreeze is set when a claim starts and cleared at the end of the
 * refresh run one second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementTaskControll : MonoBehaviour {

	public AchievementTaskControll()
	{
	}

	public void ShowAchievementTask(){
		

	}

	public void GetAchievementTask(){//领取奖金
		// Stays set until RefreshAchievementTask finishes after the wait in WaitForGetReward.
		MyButton.isFreeze=true;
		// The row name holds the task type written by RefreshAchievementTask; a is that type's
		// current level and indexes b.
		int a = ServiceFactory.SharedFactory.GetTaskService().GetAchievement(int.Parse(this.gameObject.name));
		// Stays null for any name other than 1 to 4, and the Count check below then throws.
		IList<Task> b=null;
		if (this.gameObject.name=="1")
		{
			b =TaskService.achievementTasks1;
		}
		else if(this.gameObject.name=="2")
		{
			b =TaskService.achievementTasks2;
		}
		else if(this.gameObject.name=="3")
		{
			b =TaskService.achievementTasks3;
		}
		else if(this.gameObject.name=="4")
		{
			b =TaskService.achievementTasks4;
		}

		// At the last level a moves back one so b[a+1] stays in range; with 5 tasks and a = 4, a
		// becomes 3, the level is stored as 4 and b[4] is added again.
		if(a+1==b.Count)//成就任务等级已经到达最大
		{
			a = a-1;
		}
		ServiceFactory.SharedFactory.GetTaskService().SetAchievement(int.Parse(this.gameObject.name),a+1);
		ServiceFactory.SharedFactory.GetTaskService().SetTaskIsGetReward(int.Parse(this.transform.GetChild(0).gameObject.name),true);
		ServiceFactory.SharedFactory.GetTaskService().AddNextAchievementTask(b[a+1]);

		//检测下一级任务已完成的次数 ----

		int cc = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(int.Parse(this.transform.GetChild(0).gameObject.name));
		// The claimed task's count is carried over, so earlier progress marks the next task
		// complete at once if it already reaches the new target.
		if(cc>=b[a+1].targetCount)
		{
			ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(b[a+1].id,true);
		}

		ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(b[a+1].id,cc);
		ServiceFactory.SharedFactory.GetTaskService().RemoveLastAchievmentTask(b[a]);

		// Reward type and count are parsed from the child names set by RefreshAchievementTask.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(this.transform.GetChild(0).GetChild(0).gameObject.name,int.Parse(this.transform.GetChild(0).GetChild(1).gameObject.name));
		StartCoroutine(WaitForGetReward());
	}

	public void RefreshAchievementTask(){
		GameObject thisobj = gameObject;
		IList<Task> achievementTask =ServiceFactory.SharedFactory.GetTaskService().GetAchievementTaskList();
		for(int i=0 ;i<achievementTask.Count;i++)
		{
			Debug.LogError("名字=="+achievementTask[i].disc );
		}
		// The row name is read here as a 1-based slot in the achievement list, then overwritten
		// below with the task type, which the next refresh reads as the slot again.
		int listId =int.Parse(this.gameObject.name);
		Debug.LogError("listId==="+listId);
		int currentCount =ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(achievementTask[listId-1].id);
		Debug.LogError("currentCount==="+currentCount);
		int targetCount =achievementTask[listId-1].targetCount;
		Debug.LogError("targetCount=="+targetCount);
		if (currentCount>=targetCount)
		{
			currentCount=targetCount;
		}
		thisobj.name = achievementTask[listId-1].taskTypeForDaliy+"";
		thisobj.transform.GetChild(0).name=achievementTask[listId-1].id+"";
		thisobj.transform.GetChild(0).GetChild(0).name=achievementTask[listId-1].rewards[0].rewardType+"";
		thisobj.transform.GetChild(0).GetChild(1).name=achievementTask[listId-1].rewards[0].rewardCount+"";
		thisobj.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = achievementTask[listId-1].disc;
		// Shows the level plus one as two digits; level 2 shows as 03.
		thisobj.transform.GetChild(0).GetChild(5).GetComponent<UILabel>().text = (ServiceFactory.SharedFactory.GetTaskService().GetAchievement(achievementTask[listId-1].taskTypeForDaliy)+1).ToString("d2");
		thisobj.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>().text =achievementTask[listId-1].rewards[0].rewardCount+"";
		thisobj.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = currentCount+"/"+targetCount;
		if( ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(achievementTask[listId-1].id )==0)
		{
			thisobj.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName="1";
		}else{
			thisobj.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName="new_task_jindu";
		}
		float _half =currentCount/(float)targetCount;
		// Bar width is progress times 75, truncated: 3 of 10 gives 22.
		thisobj.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().width = (int)(_half * 75);

		Debug.LogError("achievementTask[listId-1].disc==="+achievementTask[listId-1].disc);
		Debug.LogError("achievementTask[listId-1].id==="+achievementTask[listId-1].id);
		if(!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(achievementTask[listId-1].id))
		{
			thisobj.transform.GetChild(3).gameObject.SetActive(false);
			thisobj.transform.GetChild(4).gameObject.SetActive(true);
			Debug.LogError("未完成");
		}else{
			thisobj.transform.GetChild(3).gameObject.SetActive(true);
			thisobj.transform.GetChild(4).gameObject.SetActive(false);
			Debug.LogError("完成");
		}

		// A claimed reward gets a particle effect, and disabling the collider stops the button
		// taking clicks.
		if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(achievementTask[listId-1].id) )
		{
			GameObject fx = Instantiate(Resources.Load("particles/renwuwancheng")) as GameObject;
			fx.transform.parent = thisobj.transform.GetChild(3);
			fx.transform.localPosition = new Vector3(3,12 ,-2000);
			fx.transform.localScale=Vector3.one;
			thisobj.transform.GetChild(3).GetComponent<BoxCollider>().enabled=false;
		}

		MyButton.isFreeze=false;
	}

	System.Collections.IEnumerator WaitForGetReward(){
		UIAudioController.sharedUIAudio().AchievementGetSuccessAudio.Play();
		GameObject fx = Instantiate(Resources.Load("particles/chengjiushuaxin")) as GameObject;
		fx.transform.parent = transform.GetChild(3);
		fx.transform.localPosition=new Vector3(-212,32 ,-3700);
		fx.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(1);
		RefreshAchievementTask();
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_ACHIEVEMRNT_TASK_TIP);
	}
}
