using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class GeneralControler : MonoBehaviour
{

	public static bool isGuideOpen;	//判断是否是否是第一次进入游戏,store用的
	public static int lastSelectCardID = -1;//记录上一次选择的卡片
	public static int lastSelectPetID = -1;//记录上一次选择的宠物
	private IList<EventInfo> events=new List<EventInfo>();
	public static bool canShowGeneralMessage = true;
	public static int upgradeStep;//是否是道具晋级流程所用
	public static BagStatus bagStatus;
	public static IList<Card> selectCards;
	
	public static bool isInitResult;
	public static int fastBagFishID;
	/// <summary>
	/// Static UI state is reset every time this object wakes, such as on each scene load.
	/// cheatsList is created only here, so the cheat methods depend on this Awake having run.
	/// </summary>
	private void Awake()
	{
		isGuideOpen = false;
		isInitResult = true;
		bagStatus = BagStatus.NORMAL;
		lastSelectCardID = -1;
		lastSelectPetID = -1;
		selectCards = new List<Card>();
		cheatsList = new List<int>();
		gameObject.AddComponent<RewardController> ();
	}
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TIME);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL);
		// FirstRun waits 4 s before the first blink notification.
		StartCoroutine(FirstRun());
		StartCoroutine(CheakNetState());
	}
	public void RefreshTime()
	{
		
	}
	public void ShowChallengeBall()
	{
	}
	
	private IEnumerator FirstRun()
	{
		yield return new WaitForSeconds(4);
		StartCoroutine(ShowBlink());
	}
	/// <summary>
	/// Each pass posts the blink, waits 10 s and starts a new copy of itself, so blinks repeat for
	/// as long as the object lives.
	/// </summary>
	IEnumerator ShowBlink()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_EXPRESSION_BLINK);
		yield return new WaitForSeconds(10);
		StartCoroutine(ShowBlink());
	}
	/// <summary>
	/// Grows by one entry per CheatsAdd call, and only Awake replaces it. A sequence can therefore
	/// match only at exactly 14 entries, and any later input never matches.
	/// </summary>
	public static IList<int> cheatsList;
	public static void CheatsAdd_0()
	{
		cheatsList.Add(0);
		Debug.Log("<color=teal>0:</color> " );
		Cheats();
	}
	public static void CheatsAdd_1()
	{
		cheatsList.Add(1);
		Debug.Log("<color=teal>1:</color> " );
		Cheats();
	}
	public static void Cheats()
	{
			// Checked only when 14 entries exist. Each branch compares all 14 positions with a
			// fixed 0/1 pattern, and the first match wins. The badge-task branch also requires
			// challenge mode.
			if(cheatsList!=null && cheatsList.Count==14)
			{
				//重置数据
				if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==0&&cheatsList[5]==0&&cheatsList[6]==0&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==1)
				{
					// Both reset branches wipe prefs, set FIRST_DELETE_ALL_KEY and quit. They
					// differ only in the guide index written: -1 here and 0 in the later branch.
					PreviewLabs.PlayerPrefs.DeleteAll();
					ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);  
					PreviewLabs.PlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY",true,true);
					Application.Quit();
					Debug.Log("<color=teal>清空数据</color> " );
				}
				//增加挑战球
				else if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==1&&cheatsList[5]==0&&cheatsList[6]==1&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==0)
				{
					ServiceFactory.SharedFactory.GetUserInfoService().AddChallengeBallCount(2);
					Debug.Log("<color=teal>增加挑战球</color> " );
				}
				//设为初始化新手
				else if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==0&&cheatsList[5]==0&&cheatsList[6]==1&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==1)
				{
					PreviewLabs.PlayerPrefs.DeleteAll();
					ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
					PreviewLabs.PlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY",true,true);
					Application.Quit();
					Debug.Log("<color=teal>设为新手</color> " );
				}
				//升级徽章
				else if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==0&&cheatsList[5]==1&&cheatsList[6]==0&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==1)
				{
					ServiceFactory.SharedFactory.GetBadgeService().GetBadgeChallangeReward();
					ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
					Debug.Log("<color=teal>升级徽章</color> " );
				}
				//解锁主线任务
				else if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==0&&cheatsList[5]==1&&cheatsList[6]==1&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==1)
				{
					Task task = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
					ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(task.id, task.targetCount);
					ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(task.id, true);
					Debug.Log("<color=teal>解锁当前主线任务</color> " );
				}
				//挑战模式下完成当前徽章任务
				else if(cheatsList[0]==0&&cheatsList[1]==1&&cheatsList[2]==0&&cheatsList[3]==1&&cheatsList[4]==1&&cheatsList[5]==0&&cheatsList[6]==0&&cheatsList[7]==0&&cheatsList[8]==1&&cheatsList[9]==0&&cheatsList[10]==1&&cheatsList[11]==0&&cheatsList[12]==0&&cheatsList[13]==1&&
				        ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
				{
					int level = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
					IList<Task> tasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(level);
					Task temp;
					for (int i=0;i<tasks.Count;i++)
					{
						// Only the first incomplete badge task of the current level is completed,
						// because of the break below.
						if (!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(tasks[i].id))
						{
							temp = tasks[i];
							ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(temp.id, temp.targetCount);
							ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(temp.id, true);
							
							// Tweens the player's clockScale to 0 over 1 s, then shows the
							// challenge page and fires the task's skill.
							HOTween.To(Player.sharedPlayer(),1f,new TweenParms()
										.Prop("clockScale", 0));
							NotificationCenter.DefaultCenter.PostNotification(Player.sharedPlayer(), NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
							ServiceFactory.SharedFactory.GetBadgeService().SetCompleteBadgeTask(true);
							ServiceFactory.SharedFactory.GetSkillService().FireSkillWithTaskID(temp.id);
							
							// A guide at index 10 or 11 is set back to index 10, step 9.
							if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10 || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 11)
							{
								ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
								ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(9);
							}
							Debug.Log("<color=teal>一键完成挑战任务</color> " );
							break;
						}
					}
				}
			}
	}
	
	#region 下载活动表现

	/// <summary>
	/// Every 10 s, event data is fetched again only while netStat is false, downloads are over and
	/// no DownLoadImage component is attached. That component check keeps downloads from
	/// overlapping until the completion handler removes it.
	/// </summary>
	IEnumerator CheakNetState()
	{	
		while(true)
		{
			yield return new WaitForSeconds(10);
			if (!EventLocalService.netStat)
			{
				Debug.Log(false);
				if (transform.GetComponent(typeof(DownLoadImage)) == null && UIPreloader.isDownOver)
				{
					new EventServiceAsync().getActiveEventInfoList(new OnGetActiveEventInfoList(GetActiveEventInfoList));
					Debug.LogError("重新查看");
				}

			}
			else
			{
				Debug.LogError("网是好的");
			}
		}
	}
	
	/// <summary>
	/// The coroutine is queued through DoOnMainThread so this callback may arrive on any thread.
	/// events is assigned before queuing, so the queued action reads the new list.
	/// </summary>
	public void GetActiveEventInfoList(GetActiveEventInfoListResult result)
	{
		if (result != null)
		{
			events = result.eventList;
			
			DoOnMainThread.ExecuteOnMainThread.Enqueue(()=>{
			StartCoroutine(DownLoadEventPic());
			});
		}
		else
		{
			// A null result clears events but leaves netStat unchanged, so the next check can
			// fetch again.
			events = null;
		}
	}
	
	IEnumerator DownLoadEventPic()
	{
		ServiceFactory.SharedFactory.GetEventLocalService().SetEventList(events);
		List<string> needDownListPic	= new List<string>();
		// With null events the URL list stays empty, but a download component is still added and
		// started.
		if (events != null)
		{
			for (int i = 0; i < events.Count; i++)
			{
				// Each URL is HTTP_IP plus HTTP_Folder_Name plus the event's background name plus
				// ".png".
				needDownListPic.Add(GaltaLorService.HTTP_IP + GaltaLorService.HTTP_Folder_Name + events[i].eventBackGroundName+".png");
			}
		}
		
		
		DownLoadImage downPic=gameObject.AddComponent<DownLoadImage>();
		downPic.imagesDownLists=needDownListPic;
		downPic.downLoadAllAsseteCompeleteEvent=new DownLoadImage.DownLoadAllAsseteCompelete(DownLoadImagetCompelete);
		downPic.SartDownImages();
		yield return null;
	}
	
	private void DownLoadImagetCompelete(bool iscomplete)
	{
		// Removing the component lets CheakNetState start another fetch.
		DownLoadImage de =gameObject.GetComponent(typeof(DownLoadImage)) as DownLoadImage;
		Destroy(de);
		Debug.LogError(iscomplete);
		Debug.LogError("general set netstat====="+iscomplete);
		// A failure sets netStat false, so a retry follows within about 10 s. Success stops the
		// retries and stores the event list again.
		if (!iscomplete)
		{
			EventLocalService.netStat = false;
		}
		else
		{
			EventLocalService.netStat = true;
			ServiceFactory.SharedFactory.GetEventLocalService().SetEventList(events);
		}
		
	}
	#endregion
}
