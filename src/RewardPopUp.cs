/*
 * Shows the push map reward popup and, when it is closed, completes the current main task.
 * ShowPushMapRewardPanel picks one of two child panels by level type and stores the task.
 * RetrunLastPanel uses that stored task to pick the same panel, plays effects, moves the task
 * service to the next main task, grants rewards and may start a guide step. GoOnPushMapAnimation
 * then hides both panels after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardPopUp : MonoBehaviour {
	
	private ITaskService taskService;
	
	private GameObject getMainTaskRewardTexiao;
	
	private Task nowTask;

	// Use this for initialization
	void Start () {
	
	}
	
	public void  ShowPushMapRewardPanel(Task task,int currentLevel)
	{
		nowTask = task;
		taskService = ServiceFactory.SharedFactory.GetTaskService();
		// Level types 0 and 1 use child 0; every other value uses child 1.
		if(task.levelType==0||task.levelType==1)
		{
			transform.GetChild(0).GetComponent<RewardPopUpSet>().SetPopUpData(task,currentLevel);
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(1).GetComponent<RewardPopUpSet>().SetPopUpData(task,currentLevel);
			transform.GetChild(1).gameObject.SetActive(true);
		}
	}
	
	public void RetrunLastPanel()
	{
		MyButton.isFreeze = true;
		GameObject GetRewardTexiao = null;
		if(nowTask.levelType==0||nowTask.levelType==1)
		{
			transform.GetChild(0).GetComponent<RewardPopUpSet>().ReturnTexiao();
			GetRewardTexiao = transform.GetChild(0).GetChild(2).gameObject;
		}
		else
		{
			transform.GetChild(1).GetComponent<RewardPopUpSet>().ReturnTexiao();
			GetRewardTexiao = transform.GetChild(1).GetChild(2).gameObject;

		}
		UIAudioController.sharedUIAudio().PushMapGetRewardAudio.Play();
		// Starts at 1 because child 0 of the reward container is the hidden template, so each
		// shown reward clone gets one particle effect.
		for(int m = 1;m<GetRewardTexiao.transform.childCount;m++)
		{
		GameObject linquTexiao  = Instantiate(Resources.Load("particles/linqujiangli")) as GameObject;
		linquTexiao.transform.parent = GetRewardTexiao.transform.GetChild(m);
		linquTexiao.transform.localScale = Vector3.one;
		linquTexiao.transform.localPosition = new Vector3(0,0,0);
			
		}
		getMainTaskRewardTexiao = Instantiate(Resources.Load("particles/renwuwancheng")) as GameObject;
		getMainTaskRewardTexiao.transform.parent = transform;
		getMainTaskRewardTexiao.transform.localScale = Vector3.one;
		getMainTaskRewardTexiao.transform.localPosition = new Vector3(140.0f,200.0f,0.0f);
		
		IList<int> deleteMainTask = new List<int>();
		// The finishing main task is captured before the step is advanced, since GetMainTasks then
		// returns the next one; its rewards, not nowTask's, are granted below.
		Task signMainTask = taskService.GetMainTasks();
		int neetDeleteTaskId = signMainTask.id;
		
		deleteMainTask.Add(neetDeleteTaskId);
		taskService.ReduceUnactiveTask(deleteMainTask);
		taskService.SetMainTasksStep(taskService.GetMainTasksStep()+1);
		
		IList<int> nextMainTask = new List<int>();
		// When no next main task exists, an empty list is passed to AddActiveTask.
		if(taskService.GetMainTasks()!=null)
		{
		nextMainTask.Add(taskService.GetMainTasks().id);
		}
		taskService.AddActiveTask(nextMainTask);
		for(int i=0;i<signMainTask.rewards.Count;i++)
		{
			ServiceFactory.SharedFactory.GetRewardService().CollectReward(signMainTask.rewards[i].rewardType,signMainTask.rewards[i].rewardCount);
		}
		
		taskService.SetTaskIsGetReward(neetDeleteTaskId,true);
		IDictionary<string,string> parameters = new Dictionary<string,string>();
		
		parameters.Add("TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE_TASK_ID",neetDeleteTaskId.ToString());
		FlurryAgent.logEvent("TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE",parameters,false);
		
		// Guide 48 is started only when both guide checks pass and the normal task step is -1.
		if(ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(47)&&ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(48) && ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep()==-1)
		{
			ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(48);
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(48);
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_START_MOVE_FINGER);
			
		}

		StartCoroutine("GoOnPushMapAnimation");
		
	}
	
	IEnumerator GoOnPushMapAnimation()
	{
		yield return new WaitForSeconds(0.80f);
		Destroy(getMainTaskRewardTexiao);
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);
		// No next-level animation is posted when the normal task step is -6.
		if(ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep()!=-6)
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_PUSHMAP_SHOW_GOTONEXT_ANIMATION);
		
		
	}
	
}
