/*
 * Drives a push-map task detail panel whose content sits under the first child. Start caches
 * labels, sprites and buttons by fixed child indexes and registers for a show notification.
 * SetUiDetailPanelData must run before GetReward, because it stores the task and grade that
 * GetReward forwards to the reward popup. It also picks the go-to or claim button, rebuilds up to
 * two reward cells from a template and sizes the progress bar. GoToUiDestinationPanel routes
 * through HomeControler by the current main task's type, and showing or hiding the panel means
 * activating or deactivating that first child.
 */
using UnityEngine;
using System.Collections;

public class UiDetailPage : MonoBehaviour {
	
	private UILabel UiLevelName;//关卡标题标题
	private UILabel UiLevelNameExtra;//关卡
	private UILabel UiDestination;//目标
	/// <summary>
	/// Holds the reward cells; its child 0 is the template cell, so only children from index 1 on
	/// are rebuilt per task.
	/// </summary>
	private GameObject rewardParent;
	private GameObject rewardTempPrefab;
	private UILabel uiLevelJindu;//左边的进度条文字
	private UISprite progressBar;//进度背景
	private HomeControler homeContrler;
	private GameObject goToButtonName;
	private GameObject getRewardButton;
	private GameObject fengexian;
	private UILabel UiProgressCount;
	/// <summary>
	/// Set by SetUiDetailPanelData for GetReward; null until that first call.
	/// </summary>
	private Task thisTask;
	private int thisLevelGrade;
	
	private void Start(){
		// Every lookup here depends on the exact child order of the panel hierarchy, so reordering
		// scene children breaks them. uiLevelJindu and UiProgressCount resolve to the same label.
		UiLevelName = transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<UILabel>();
		UiLevelNameExtra = transform.GetChild (0).GetChild (1).GetChild (4).GetComponent<UILabel> ();
		UiDestination = transform.GetChild (0).GetChild (3).GetChild (11).GetComponent<UILabel> ();
		rewardParent = transform.GetChild (0).GetChild (6).gameObject;
		rewardTempPrefab = transform.GetChild (0).GetChild (6).GetChild (0).gameObject;
		uiLevelJindu = transform.GetChild (0).GetChild (7).GetComponent<UILabel> ();
		progressBar = transform.GetChild (0).GetChild (7).GetChild (0).GetComponent<UISprite>();
		goToButtonName = transform.GetChild (0).GetChild (5).gameObject;
		getRewardButton = transform.GetChild (0).GetChild (8).gameObject;
		fengexian = transform.GetChild (0).GetChild (4).GetChild (13).gameObject;
		// If no object named HomePage exists, Find returns null and this line throws.
		homeContrler = GameObject.Find ("HomePage").GetComponent<HomeControler> ();
		UiProgressCount = transform.GetChild (0).GetChild (7).GetComponent<UILabel> ();

		// Registers with NotificationCenter for the push-map detail-show notification.
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_PUSHMAP_UI_DETAIL_SHOW);
	}
	
	public void EnterUIDetailPanel(){
		transform.GetChild (0).gameObject.SetActive (true);
	}
	
	public void RetrunForward(){
		transform.GetChild (0).gameObject.SetActive (false);
	}
	
	public void GetReward(){
		transform.GetChild (0).gameObject.SetActive (false);
		// The panel is hidden first, then the stored task and grade go to the RewardPopUp at
		// sibling index 3 of the parent.
		transform.parent.GetChild (3).GetComponent<RewardPopUp> ().ShowPushMapRewardPanel (thisTask, thisLevelGrade);
	}

	public void GoToUiDestinationPanel(){
		// Routing uses the task service's current main task, not thisTask, so it can differ from
		// the task the panel shows.
		Task task = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
		
		if (task.taskTypeForDaliy == TaskService.TASK_GOTO_PLAY_GAME) {
			homeContrler.HomeGotoToolBuy ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_TAIL_PAGE) {
			homeContrler.HomeGoToTail ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_BUY_PLAYER) {
			homeContrler.HomeGotoCardMarket ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_PLAYER_PAGE) {
			homeContrler.HomeGoToPlayer ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_TOOL_PAGE) {
			homeContrler.HomeGoToBadgeToolUpgrade ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_BADGE_PAGE) {
			// The badge route sets the preloader guide flag and hides the navigation page with
			// PUSH_MAP_PAGE as the current step before opening badge tasks.
			UIPreloader.isPassGuideActive = true;
			Hashtable eventData = new Hashtable ();
			eventData.Add (NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PUSH_MAP_PAGE);
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_HIDE, eventData);
			homeContrler.HomeGoToBadgeTask ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_EVENT) {
			homeContrler.HomeGoToEvent ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_PET) {
			homeContrler.HomeGotoPet ();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_STAMINA) {
			homeContrler.HomeGotoStaminaMarket();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_BUY_COIN) {
			homeContrler.HomeGotoCoinMarket();
		} else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_DAILY_TASK) {
		}else if (task.taskTypeForDaliy == TaskService.TASK_GOTO_HOME) {
			// The home route only posts the navigation-hide event; the daily-task type above does
			// nothing.
			Hashtable eventData = new Hashtable ();
			eventData.Add (NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PUSH_MAP_PAGE);
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_HIDE, eventData);
		} else {
			// Any other type only logs a console message.
			Debug.Log ("<color=red>未匹配前往类型</color> ");
		}
	}
	
	public void SetUiDetailPanelData(Task task, int levelGrade){
		thisTask = task;
		thisLevelGrade = levelGrade; 
		//根据不同任务类型显示前往还是领取
		if (task.levelType == 0 || task.levelType == 1) {
			// Level types 0 and 1 always show the go-to button; other types show the claim button
			// only once the task service reports the task complete.
			goToButtonName.SetActive (true);
			getRewardButton.SetActive (false);
		} else {
			if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(task.id)) {
				goToButtonName.SetActive (false);
				getRewardButton.SetActive (true);
			} else {
				goToButtonName.SetActive (true);
				getRewardButton.SetActive (false);
			}
		}

		// Child 0, the template, is kept. Destroy is deferred to frame end, so childCount stays
		// fixed during this loop and every old cell is removed.
		if (rewardParent.transform.childCount > 1) {
			for (int i = 1; i < rewardParent.transform.childCount; i++) {
				Destroy (rewardParent.transform.GetChild(i).gameObject);
			}
		}

		// One reward is centred at (0,-4) with the separator hidden. Two or more show only the
		// first two, at x -78 and -78+156=78, with the separator shown. Zero rewards add no cell
		// and leave the separator as it was.
		if (task.rewards.Count == 1) {
			GameObject temp = Instantiate (rewardTempPrefab) as GameObject;
			temp.transform.parent = rewardParent.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero + new Vector3 (0, -4, 0);
			temp.SetActive (true);
			SetTempData (temp, 0, task);
			fengexian.gameObject.SetActive (false);
		} else if (task.rewards.Count >= 2) {
			for (int i = 0; i < 2; i++) {
				GameObject temp = Instantiate (rewardTempPrefab) as GameObject;
				temp.transform.parent = rewardParent.transform;
				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = new Vector3 (-78, -4, 0) + i * new Vector3 (156, 0, 0);
				temp.SetActive (true);
				SetTempData (temp, i, task);
			}
			fengexian.gameObject.SetActive (true);
		}
		// Both title labels get the same fixed text for every task.
		UiLevelName.text = "教练的试炼";
		UiLevelNameExtra.text = "教练的试炼";

		int realcount = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(task.id);
		
		UiDestination.text = task.disc;
		UiProgressCount.text = realcount + "/" + task.targetCount;

		// Multiplying by 1.0f avoids integer division, e.g. 3 of 6 gives 0.5 rather than 0.
		float indexPercent = realcount * 1.0f / task.targetCount;

		// The bar sprite is hidden at zero progress, so its 16-unit minimum width never shows for
		// an empty bar.
		if (realcount == 0) {
			progressBar.gameObject.SetActive(false);
		} else {
			progressBar.gameObject.SetActive(true);
		}

		// Width is 16 plus up to 281 scaled by the ratio: 0.5 gives (int)(140.5+16)=156 and full
		// progress gives 297; counts above target make it wider.
		progressBar.width = (int)(281 * indexPercent + 16);

		// Independently of the shown task, if the main task is complete but unclaimed, the
		// finish-panel event is posted with IS_MOVE_OUT_3_SECONDE set.
		Task mainTask = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
		
		if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTask.id)
		   && !ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(mainTask.id)){
			Hashtable taskData = new Hashtable();
			taskData.Add(NotificationConstant.IS_MOVE_OUT_3_SECONDE, true);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TASKFINISHPANELSHOW, taskData);
		}
	}

	/// <summary>
	/// Fills one reward cell. It hides the template's first two children, then builds a RewardCard
	/// for types starting with t or attaches the object RewardService supplies.
	/// </summary>
	private void SetTempData(GameObject temp, int iRewardIndex, Task task){
		temp.transform.GetChild (0).gameObject.SetActive (false);
		temp.transform.GetChild (1).gameObject.SetActive (false);
		if (task.rewards [iRewardIndex].rewardType.Substring (0, 1).Equals ("t")) {
			// RewardCard children: 0/0 is the icon sprite, 1 the name label, 2 the count label,
			// and 3 holds two sprites given depths 6 and 7.
			GameObject go = (GameObject)Instantiate (Resources.Load ("UI/UIPrefab/RewardCard"));
			go.transform.parent = temp.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = new Vector3 (1.35f, 1.35f, 1.35f);
			// Index 1 of the true-variant result is the icon sprite name; index 0 of the false
			// variant fills the name label.
			string[] msgs = RewardService.GetRewardSprite(task.rewards [iRewardIndex].rewardType, true);
			go.transform.GetChild (0).GetChild (0).GetComponent<UISprite> ().spriteName = msgs [1];
			// Types t011 to t014 shift the name label 44 units right.
			if (task.rewards [iRewardIndex].rewardType.Equals ("t011") || task.rewards [iRewardIndex].rewardType.Equals ("t012") || task.rewards [iRewardIndex].rewardType.Equals ("t013") || task.rewards [iRewardIndex].rewardType.Equals ("t014")) {
				go.transform.GetChild (1).localPosition = new Vector3 (go.transform.GetChild (1).localPosition.x + 44, go.transform.GetChild (1).localPosition.y, go.transform.GetChild (1).localPosition.z);
				go.transform.GetChild (2).GetComponent<UILabel> ().text=string.Empty;
				if(task.rewards [iRewardIndex].rewardType.Equals ("t013") || task.rewards [iRewardIndex].rewardType.Equals ("t014")){
				    go.transform.GetChild (0).GetChild (0).GetComponent<UISprite> ().width=48;
				    go.transform.GetChild (0).GetChild (0).GetComponent<UISprite> ().height=57;
				}
			}
            go.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width = 68;
            go.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().height = 60;
            go.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().depth = 6;
            go.transform.GetChild(3).GetChild(1).GetComponent<UISprite>().depth = 7;

            go.transform.GetChild(1).GetComponent<UILabel>().text = RewardService.GetRewardSprite(task.rewards [iRewardIndex].rewardType, false)[0];
			go.transform.GetChild (2).GetComponent<UILabel> ().text = "" + task.rewards [iRewardIndex].rewardCount;
			
		} else {
			// Other types use a ready-made object scaled to 0.7; if RewardService returns null,
			// the cell keeps only its hidden children.
			GameObject go = RewardService.GetRewardGameObject(task.rewards [iRewardIndex].rewardType);
			if(go != null){
				go.transform.parent = temp.transform;
				go.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
				go.transform.localPosition = Vector3.zero;
			}
		}
	}
}
