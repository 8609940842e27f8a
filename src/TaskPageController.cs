/*
 * Runs a task panel with main, daily and achievement views, built from prefabs loaded through
 * Resources and filled from the task service. TaskPanelShow replaces this object's children with a
 * fresh panel, then InitializeData caches the service and the panel's children by index. Every
 * later refresh depends on those cached references, so TaskPanelShow must run before any other
 * public method. Each refresh clears a container, instantiates one prefab per task or reward, and
 * sets sprites, labels, progress bars and state objects by child index. Reward methods update the
 * task service first and then rebuild the view from it. Notifications tell other UI about badge,
 * coin and task-state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskPageController : MonoBehaviour
{
    public enum x
    {
        None,
    }
    private const int refreshDailyTaskIncreasePrice = 40;
    private const int refreshDailyTaskInitailizePrice = 20;

    /// <summary>
    /// Static, so it is shared by all instances and readable from other classes. It is set to true
    /// only just before UI_COIN_SHORTAGE is posted in RepickDailyTasks. InitializeData,
    /// TaskPanelShow and TaskPanelHide reset it to false.
    /// </summary>
    public static bool isFromTaskPage;

    /// <summary>
    /// InitializeData assigns this field and the GameObject fields below. Until then they are null.
    /// </summary>
    private ITaskService taskService;
    private GameObject taskActiveController;
    private GameObject mainTaskList;
    private GameObject dailyTaskList;
    private GameObject activeMainTaskButton;
    private GameObject unActiveMainTaskButton;
    private GameObject activeDailyTaskButton;
    private GameObject unActiveDailyTaskButton;
    /// <summary>
    /// Hidden while the main task is incomplete. WaitForPalyZhang shows it once a refresh finds the
    /// task complete.
    /// </summary>
    private GameObject rewardZhang;
    private bool isGetMainTaskReward;
    /// <summary>
    /// Base local position for main-task reward icons. RefreshMainTasks spreads the icons left and
    /// right of this point.
    /// </summary>
    private Vector3 mainTaskReawrdInitialPosition = new Vector3(198.5f, 177.9246f, 0f);
    /// <summary>
    /// Local position of the first daily row. Each later row sits 95 units lower.
    /// </summary>
    private Vector3 dailyTaskRowInitialPosition = new Vector3(-32.32254f, 303.4866f, 0f);

    private HomeControler homeContrler;

    /// <summary>
    /// Spacing unit for the main-task reward layout. It is multiplied by (reward count - 1), so a
    /// single reward has no offset.
    /// </summary>
    private float mainTaskRowIntravelX = 50f;

    /// <summary>
    /// Full pixel width of a daily progress bar. The drawn width is this value times progress /
    /// target.
    /// </summary>
    private int dailyTaskSlotMaxLength = 181;
    /// <summary>
    /// Full pixel width of the main-task progress bar, scaled by progress the same way as the daily
    /// bar.
    /// </summary>
    private int mainTaskSlotMaxLength = 300;

    // Use this for initialization

    void Start()
    {
        // Registers for six notification names. How each notification is routed to a method is
        // decided by NotificationCenter.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_TASK_PANEL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_TASK_PANEL_COIN_SHORTAGE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_DAILY_TASK_LIST);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_MAIN_TASK_LIST);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.REFRESHACHIEVEMRNTTASK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_ACHIEVEMRNT_TASK_TIP);
    }

    /// <summary>
    /// Relies on the panel prefab being child 0 of this transform, with children in a fixed order:
    /// main list, daily list, then active/inactive main buttons and active/inactive daily buttons.
    /// Reordering the prefab's children breaks every method here.
    /// </summary>
    void InitializeData()
    {
        taskService = ServiceFactory.SharedFactory.GetTaskService();

        homeContrler = GameObject.Find("HomePage").GetComponent<HomeControler>();

        taskActiveController = transform.GetChild(0).gameObject;

        mainTaskList = taskActiveController.transform.GetChild(0).gameObject;
        dailyTaskList = taskActiveController.transform.GetChild(1).gameObject;

        activeMainTaskButton = taskActiveController.transform.GetChild(2).gameObject;
        unActiveMainTaskButton = taskActiveController.transform.GetChild(3).gameObject;

        activeDailyTaskButton = taskActiveController.transform.GetChild(4).gameObject;
        unActiveDailyTaskButton = taskActiveController.transform.GetChild(5).gameObject;

        isFromTaskPage = false;

    }

    /// <summary>
    /// Child 0 of each tab button is a badge. The active main button's badge is always hidden here.
    /// The inactive one shows only while the main task is incomplete.
    /// </summary>
    void RefreshMainTaskTip(Task myTask)
    {
        // The same badges are also written by RefreshAchievementTaskTip, so whichever of the two
        // runs last decides what is shown.
        if (taskService.GetTaskIsComplete(myTask.id))
        {
            activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        // Lets other UI update its own task badge after this one changes.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
    }

    /// <summary>
    /// Shows both main-tab badges when the service reports an achievement tip, and hides both
    /// otherwise.
    /// </summary>
    void RefreshAchievementTaskTip()
    {
        bool tipMessage = taskService.GetAchievmentTaskTipMessage();
        if (tipMessage)
        {
            activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(true);
            unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
    }

    /// <summary>
    /// Mirrors RefreshAchievementTaskTip for the daily-tab badges, using the daily tip flag from
    /// the service.
    /// </summary>
    void RefreshDailyTaskTip()
    {
        bool tipMessage = taskService.GetDailyTaskTipMessage();
        if (tipMessage)
        {
            activeDailyTaskButton.transform.GetChild(0).gameObject.SetActive(true);
            unActiveDailyTaskButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            activeDailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            unActiveDailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
    }

    /// <summary>
    /// Rebuilds all daily rows from the service's current list. Tip badges are refreshed first so
    /// they match the same data.
    /// </summary>
    public void RefreshDailyTasks()
    {
        // This local shadows the dailyTaskList field. The field is reached through
        // this.dailyTaskList below.
        IList<Task> dailyTaskList = taskService.GetTodayDailyTasks();

        RefreshDailyTaskTip();

        // Rows are parented under the daily list's first grandchild.
        GameObject taskRow = this.dailyTaskList.transform.GetChild(0).GetChild(0).gameObject;

        if (taskRow.transform.childCount > 0)
        {
            // Destroy is deferred until the end of the frame, so childCount stays the same during
            // the loop and every old row gets marked.
            for (int i = 0; i < taskRow.transform.childCount; i++)
            {

                UnityEngine.Object.Destroy(taskRow.transform.GetChild(i).gameObject);
            }
            // Detaches the doomed rows at once, so new rows start at index 0 and childCount no
            // longer counts the old ones.
            taskRow.transform.DetachChildren();
        }

        if (dailyTaskList.Count != 0)
        {
            for (int i = 0; i < dailyTaskList.Count; i++)
            {
                GameObject rowPrefab = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIPrefab/TaskRow"));
                rowPrefab.transform.parent = taskRow.transform;

                // Stacks rows downward. For example, i = 2 gives y = 303.4866 - 190 = 113.4866.
                rowPrefab.transform.localPosition = new Vector3(this.dailyTaskRowInitialPosition.x, this.dailyTaskRowInitialPosition.y - i * 95, this.dailyTaskRowInitialPosition.z);
                rowPrefab.transform.localScale = Vector3.one;


                GameObject task = rowPrefab.transform.GetChild(0).gameObject;

                // Only the first reward of a daily task is shown. Types beginning with "t" only
                // swap the icon sprite, using element 1 of the sprite pair.
                if (dailyTaskList[i].rewards[0].rewardType.Substring(0, 1).Equals("t"))
                {
                    string[] rewardSprite = RewardService.GetRewardSprite(dailyTaskList[i].rewards[0].rewardType, true);
                    task.transform.GetChild(0).GetComponent<UISprite>().spriteName = rewardSprite[1];
                }
                else
                {
                    // Other reward types get their own reward object, placed inside the icon slot.
                    GameObject rewardPrefab = RewardService.GetRewardGameObject(dailyTaskList[i].rewards[0].rewardType);

                    // Removes child 5 for non-"t" rewards. The removal takes effect at the end of
                    // the frame.
                    UnityEngine.Object.Destroy(task.transform.GetChild(5).gameObject);

                    rewardPrefab.transform.parent = task.transform.GetChild(0).transform;
                    rewardPrefab.transform.localPosition = Vector3.zero;
                    rewardPrefab.transform.localScale = Vector3.one;
                }
                task.transform.GetChild(5).GetComponent<UILabel>().text = "x" + dailyTaskList[i].rewards[0].rewardCount;

                task.transform.GetChild(1).GetComponent<UILabel>().text = dailyTaskList[i].disc.ToString();

                int currCount = taskService.GetTaskProgressCurrentCount(dailyTaskList[i].id);

                task.transform.GetChild(2).GetComponent<UILabel>().text = currCount + "/" + dailyTaskList[i].targetCount;

                // The float cast avoids integer division. For example, 3 of 5 gives 0.6 and a
                // width of (int)(181 * 0.6) = 108.
                float rate = currCount / (float)dailyTaskList[i].targetCount;


                // A zero-width sprite is avoided by hiding the bar entirely when there is no
                // progress.
                if (rate == 0)
                {
                    task.transform.GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    task.transform.GetChild(3).GetComponent<UISprite>().width = (int)(this.dailyTaskSlotMaxLength * rate);
                }

                // Non-disposable and disposable tasks get different badge sprites, label texts and
                // outline colors in the in-progress state object.
                if (dailyTaskList[i].isDisposable != true)
                {
                    task.transform.GetChild(4).GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = "new_task_leiji";
                    task.transform.GetChild(4).GetChild(0).GetChild(3).GetComponent<UILabel>().text = "累计";
                    task.transform.GetChild(4).GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(9.0f / 255, 97.0f / 255, 172.0f / 255);
                }
                else
                {
                    task.transform.GetChild(4).GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = "new_task_danju";
                    task.transform.GetChild(4).GetChild(0).GetChild(3).GetComponent<UILabel>().text = "单局";
                    task.transform.GetChild(4).GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(167.0f / 255, 43.0f / 255, 13.0f / 255);
                }

                // Child 4 holds three mutually exclusive states. Child 0 is shown while in
                // progress, child 1 when complete but unclaimed, and child 2 once the reward is
                // taken.
                if (!taskService.GetTaskIsComplete(dailyTaskList[i].id))
                {
                    task.transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    task.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                    task.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                }
                else if (!taskService.GetTaskIsGetReward(dailyTaskList[i].id))
                {
                    task.transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                    task.transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                    task.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    task.transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                    task.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                    task.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
                }

                // Names the row's task object with the task id as a string.
                task.name = dailyTaskList[i].id + "";


            }
        }
    }

    /// <summary>
    /// Replaces today's daily tasks for a flat 500 coins. The service decides whether a refresh is
    /// allowed at all.
    /// </summary>
    public void RepickDailyTasks()
    {

        if (!taskService.GetCanRefreshDailyTasks())
        {
            Vector3 pos = new Vector3(15, 170, 0);
            // Shows a popup message and stops without charging anything.
            ConmonPop.passShowSimpleMessage(this, pos, "今日任务已完成", true);
            return;
        }

        int coinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
        int times = taskService.GetDailyTaskRefreshCount();
        int coin = 500;
        // With exactly 500 coins the refresh still goes through, leaving 0 coins.
        if (coinCount >= coin)
        {
            // The charge is made and announced before the service regenerates the tasks and the
            // rows are rebuilt from the new list.
            ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-coin);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
            taskService.RefreshDailyTasks();
            RefreshDailyTasks();
        }
        else
        {
            // With too few coins, nothing changes except setting the static flag and posting the
            // shortage notification.
            isFromTaskPage = true;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
        }
    }

    /// <summary>
    /// Renders the current main task: description, progress, reward icons, and which claim object
    /// is visible.
    /// </summary>
    public void RefreshMainTasks()
    {
        Task mainTsak = taskService.GetMainTasks();
        RefreshMainTaskTip(mainTsak);
        GameObject task = mainTaskList.transform.GetChild(0).gameObject;

        task.transform.GetChild(0).GetComponent<UILabel>().text = mainTsak.disc.ToString();

        int currCount = taskService.GetTaskProgressCurrentCount(mainTsak.id);

        Debug.LogError(currCount + "      =========     " + mainTsak.targetCount);

        task.transform.GetChild(1).GetComponent<UILabel>().text = currCount + "/" + mainTsak.targetCount;

        // Same ratio as the daily rows, applied to the 300-pixel main bar.
        float rate = currCount / (float)mainTsak.targetCount;

        Debug.LogError("rate==" + rate);

        if (rate == 0)
        {
            task.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            task.transform.GetChild(2).GetComponent<UISprite>().width = (int)(mainTaskSlotMaxLength * rate);
        }

        GameObject rewardContainer = mainTaskList.transform.GetChild(1).gameObject;

        // Old reward icons are cleared with the same deferred-destroy-then-detach pattern used for
        // the daily rows.
        if (rewardContainer.transform.childCount > 0)
        {
            for (int i = 0; i < rewardContainer.transform.childCount; i++)
            {

                UnityEngine.Object.Destroy(rewardContainer.transform.GetChild(i).gameObject);
            }
            rewardContainer.transform.DetachChildren();
        }

        if (mainTsak.rewards.Count != 0)
        {
            int rewardCount = mainTsak.rewards.Count;
            // The reward's first letter picks a layout: "t" builds a RewardCard, while "c", "b"
            // and "p" use reward objects from RewardService. Any other prefix adds nothing.
            for (int i = 0; i < rewardCount; i++)
            {
                if (mainTsak.rewards[i].rewardType.Substring(0, 1).Equals("t"))
                {
                    GameObject rewardPrefab = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIPrefab/RewardCard"));
                    rewardPrefab.transform.parent = rewardContainer.transform;
                    // x = 198.5 - ((i + 1) % 2) * 50 * (n - 1) + i * 50 * (n - 1). With n = 2, i =
                    // 0 gives 148.5 and i = 1 gives 248.5. With n = 1, x stays 198.5.
                    rewardPrefab.transform.localPosition = new Vector3(mainTaskReawrdInitialPosition.x - ((i + 1) % 2) * mainTaskRowIntravelX * (rewardCount - 1) + i * mainTaskRowIntravelX * (rewardCount - 1), mainTaskReawrdInitialPosition.y, mainTaskReawrdInitialPosition.z);
                    rewardPrefab.transform.localScale = Vector3.one;
                    string[] rewardSprite = RewardService.GetRewardSprite(mainTsak.rewards[i].rewardType, true);
                    rewardPrefab.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = rewardSprite[1];
                    rewardPrefab.transform.GetChild(1).GetComponent<UILabel>().text = rewardSprite[0];
                    rewardPrefab.transform.GetChild(2).GetComponent<UILabel>().text = mainTsak.rewards[i].rewardCount.ToString();

                    // For these four types the count label is blanked and the name label moves 44
                    // right.
                    if (mainTsak.rewards[i].rewardType.Equals("t011") || mainTsak.rewards[i].rewardType.Equals("t012") || mainTsak.rewards[i].rewardType.Equals("t013") || mainTsak.rewards[i].rewardType.Equals("t014"))
                    {
                        rewardPrefab.transform.GetChild(1).localPosition = new Vector3(rewardPrefab.transform.GetChild(1).localPosition.x + 44, rewardPrefab.transform.GetChild(1).localPosition.y, rewardPrefab.transform.GetChild(1).localPosition.z);
                        rewardPrefab.transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
                        if (mainTsak.rewards[i].rewardType.Equals("t013") || mainTsak.rewards[i].rewardType.Equals("t014"))
                        {
                            // t013 and t014 also get a fixed 48 by 57 icon size.
                            rewardPrefab.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width = 48;
                            rewardPrefab.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().height = 57;
                        }
                    }
                    // This check is separate from the one above. For example, t011 with a count
                    // below 100 moves +44 there and +5 here, 49 in total.
                    if (mainTsak.rewards[i].rewardType.Equals("t001") || mainTsak.rewards[i].rewardType.Equals("t002") || mainTsak.rewards[i].rewardType.Equals("t003"))
                    {
                        rewardPrefab.transform.GetChild(1).localPosition = new Vector3(rewardPrefab.transform.GetChild(1).localPosition.x + 28, rewardPrefab.transform.GetChild(1).localPosition.y, rewardPrefab.transform.GetChild(1).localPosition.z);
                    }
                    else if (mainTsak.rewards[i].rewardCount < 100)
                    {
                        rewardPrefab.transform.GetChild(1).localPosition = new Vector3(rewardPrefab.transform.GetChild(1).localPosition.x + 5, rewardPrefab.transform.GetChild(1).localPosition.y, rewardPrefab.transform.GetChild(1).localPosition.z);
                    }
                }
                else if (mainTsak.rewards[i].rewardType.Substring(0, 1).Equals("c"))
                {
                    GameObject rewardPrefab = RewardService.GetRewardGameObject(mainTsak.rewards[i].rewardType);
                    rewardPrefab.transform.parent = rewardContainer.transform;
                    // Same horizontal spread, 2 units lower, scaled to 0.56. Its child 0 label is
                    // restyled to a brown color, size 55, with no effect.
                    rewardPrefab.transform.localPosition = new Vector3(mainTaskReawrdInitialPosition.x - ((i + 1) % 2) * mainTaskRowIntravelX * (rewardCount - 1) + i * mainTaskRowIntravelX * (rewardCount - 1), mainTaskReawrdInitialPosition.y - 2, mainTaskReawrdInitialPosition.z);
                    rewardPrefab.transform.localScale = new Vector3(0.56f, 0.56f, 0.56f);

                    Transform child = rewardPrefab.transform.GetChild(0);
                    UILabel labelComponent = child.GetComponent<UILabel>();
                    labelComponent.color = new Color(103.0f / 255, 54.0f / 255, 14.0f / 255, 1.0f);
                    labelComponent.fontSize = 55;
                    labelComponent.effectStyle = UILabel.Effect.None;
                    child.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y - 7, child.transform.localPosition.z);
                }
                else if (mainTsak.rewards[i].rewardType.Substring(0, 1).Equals("b"))
                {
                    GameObject rewardPrefab = RewardService.GetRewardGameObject(mainTsak.rewards[i].rewardType);
                    rewardPrefab.transform.parent = rewardContainer.transform;
                    // Shifted 10 right and 7.9 down at 0.75 scale. This prefab's count label is
                    // child 7.
                    rewardPrefab.transform.localPosition = new Vector3(mainTaskReawrdInitialPosition.x - ((i + 1) % 2) * mainTaskRowIntravelX * (rewardCount - 1) + i * mainTaskRowIntravelX * (rewardCount - 1) + 10, mainTaskReawrdInitialPosition.y - 7.9f, mainTaskReawrdInitialPosition.z);
                    rewardPrefab.transform.localScale = new Vector3(0.75F, 0.75f, 0.75f);

                    Transform child = rewardPrefab.transform.GetChild(7);
                    UILabel labelComponent = child.GetComponent<UILabel>();
                    labelComponent.color = new Color(103.0f / 255, 54.0f / 255, 14.0f / 255, 1.0f);
                    labelComponent.fontSize = 20;
                    child.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y + 5, child.transform.localPosition.z);
                }
                else if (mainTsak.rewards[i].rewardType.Substring(0, 1).Equals("p"))
                {
                    GameObject rewardPrefab = RewardService.GetRewardGameObject(mainTsak.rewards[i].rewardType);
                    rewardPrefab.transform.parent = rewardContainer.transform;
                    // Shifted 10 right and 10.4 down at 0.75 scale. This prefab's count label is
                    // child 5.
                    rewardPrefab.transform.localPosition = new Vector3(mainTaskReawrdInitialPosition.x - ((i + 1) % 2) * mainTaskRowIntravelX * (rewardCount - 1) + i * mainTaskRowIntravelX * (rewardCount - 1) + 10, mainTaskReawrdInitialPosition.y - 10.4f, mainTaskReawrdInitialPosition.z);
                    rewardPrefab.transform.localScale = new Vector3(0.75F, 0.75f, 0.75f);

                    Transform child = rewardPrefab.transform.GetChild(5);
                    UILabel labelComponent = child.GetComponent<UILabel>();
                    labelComponent.color = new Color(103.0f / 255, 54.0f / 255, 14.0f / 255, 1.0f);
                    labelComponent.fontSize = 63;
                    labelComponent.effectStyle = UILabel.Effect.None;
                    child.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y - 14, child.transform.localPosition.z);
                }
            }
        }

        GameObject getReward = mainTaskList.transform.GetChild(2).gameObject;
        GameObject disabledGetReward = mainTaskList.transform.GetChild(3).gameObject;

        // Child 2 is shown while the task is incomplete and child 3 once it is complete.
        if (!taskService.GetTaskIsComplete(mainTsak.id))
        {
            getReward.SetActive(true);
            disabledGetReward.SetActive(false);
            rewardZhang.SetActive(false);
        }
        else
        {
            getReward.SetActive(false);
            disabledGetReward.SetActive(true);
            // rewardZhang is activated 0.05 s later by the coroutine, not in this frame.
            StartCoroutine(WaitForPalyZhang());
        }
    }

    /// <summary>
    /// Puts the main tab in front and fills its container with one row per achievement task,
    /// replacing whatever it held.
    /// </summary>
    public void RefreshAchievementTask()
    {
        dailyTaskList.SetActive(false);
        mainTaskList.SetActive(true);
        activeMainTaskButton.SetActive(true);
        unActiveMainTaskButton.SetActive(false);
        activeDailyTaskButton.SetActive(false);
        unActiveDailyTaskButton.SetActive(true);
        RefreshAchievementTaskTip();
        RefreshDailyTaskTip();
        IList<Task> achievementTaskList = ServiceFactory.SharedFactory.GetTaskService().GetAchievementTaskList();
        // This is the same object as taskActiveController, so its child 0 is the container
        // mainTaskList also references.
        GameObject taskRow = transform.GetChild(0).gameObject;
        // Clears every child of that shared container, including content RefreshMainTasks reads by
        // index, using deferred destroy plus detach.
        if (taskRow.transform.GetChild(0).childCount > 0)
        {
            for (int i = 0; i < taskRow.transform.GetChild(0).childCount; i++)
            {

                UnityEngine.Object.Destroy(taskRow.transform.GetChild(0).GetChild(i).gameObject);
            }
            taskRow.transform.GetChild(0).DetachChildren();
        }
        for (int i = 0; i < achievementTaskList.Count; i++)
        {
            GameObject rowPrefab = UnityEngine.Object.Instantiate(Resources.Load("particles/0_Target-1")) as GameObject;
            rowPrefab.transform.parent = taskRow.transform.GetChild(0);
            // Rows are stacked 101 units apart, starting at y = 0.
            rowPrefab.transform.localPosition = new Vector3(0, i * -101, 0);
            rowPrefab.transform.localScale = Vector3.one;
            int currCount = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(achievementTaskList[i].id);
            int maxCount = achievementTaskList[i].targetCount;
            // Clamping keeps the label and bar at full. For example, 12 of 10 shows "10/10" and
            // width 75.
            if (currCount >= maxCount)
            {
                currCount = maxCount;
            }
            // Task data is stored in object names: the row gets the type, child 0 the id, and its
            // two children the reward type and count, all as strings.
            rowPrefab.name = achievementTaskList[i].taskTypeForDaliy + "";
            rowPrefab.transform.GetChild(0).name = achievementTaskList[i].id + "";
            rowPrefab.transform.GetChild(0).GetChild(0).name = achievementTaskList[i].rewards[0].rewardType + "";
            rowPrefab.transform.GetChild(0).GetChild(1).name = achievementTaskList[i].rewards[0].rewardCount + "";
            rowPrefab.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = achievementTaskList[i].disc;
            // Shows the achievement level plus one, formatted to two digits. For example, 0 shows
            // "01" and 11 shows "12".
            rowPrefab.transform.GetChild(0).GetChild(5).GetComponent<UILabel>().text = ((ServiceFactory.SharedFactory.GetTaskService().GetAchievement(achievementTaskList[i].taskTypeForDaliy)) + 1).ToString("d2");
            rowPrefab.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>().text = achievementTaskList[i].rewards[0].rewardCount + "";
            rowPrefab.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = currCount + "/" + maxCount;
            // Uses the raw service count, not the clamped one, to pick the bar sprite when there
            // is no progress.
            if (taskService.GetTaskProgressCurrentCount(achievementTaskList[i].id) == 0)
            {
                rowPrefab.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = "1";
            }
            else
            {
                rowPrefab.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = "new_task_jindu";
            }

            UILabel label = rowPrefab.transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
            UILabel labels = rowPrefab.transform.GetChild(0).GetChild(5).GetComponent<UILabel>();
            // Types 1 to 4 each get their own sprite set and label outline colors. Any other type
            // keeps the prefab defaults.
            if (achievementTaskList[i].taskTypeForDaliy == 1)
            {
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "chengjiu_leibie_BG_zi";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<UISprite>().spriteName = "chengjiu_dian_zi";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(3).GetComponent<UISprite>().spriteName = "chengjiu_jibie_BG_zi";
                label.effectColor = new Color(98.0f / 255, 0f / 255, 190.0f / 255);
                labels.effectColor = new Color(94.0f / 255, 0f / 255, 182.0f / 255);
            }
            else if (achievementTaskList[i].taskTypeForDaliy == 2)
            {
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "chengjiu_leibie_BG_lan";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<UISprite>().spriteName = "chengjiu_dian_lan";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(3).GetComponent<UISprite>().spriteName = "chengjiu_jibie_BG_lan";
                label.effectColor = new Color(0f / 255, 54.0f / 255, 190.0f / 255);
                labels.effectColor = new Color(0f / 255, 116.0f / 255, 183.0f / 255);
            }
            else if (achievementTaskList[i].taskTypeForDaliy == 3)
            {
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "chengjiu_leibie_BG_hong";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<UISprite>().spriteName = "chengjiu_dian_hong";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(3).GetComponent<UISprite>().spriteName = "chengjiu_jibie_BG_hong";
                label.effectColor = new Color(156.0f / 255, 33.0f / 255, 0f);
                labels.effectColor = new Color(185.0f / 255, 61.0f / 255, 0f);
            }
            else if (achievementTaskList[i].taskTypeForDaliy == 4)
            {
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "chengjiu_leibie_BG_huang";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<UISprite>().spriteName = "chengjiu_dian_huang";
                rowPrefab.transform.GetChild(0).GetChild(3).GetChild(3).GetComponent<UISprite>().spriteName = "chengjiu_jibie_BG_huang";
                label.effectColor = new Color(167.0f / 255, 75.0f / 255, 0f);
                labels.effectColor = new Color(177.0f / 255, 83.0f / 255, 0f);
            }

            float rate = currCount / (float)maxCount;
            // The bar's full width here is 75. For example, 4 of 10 gives 30.
            rowPrefab.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().width = (int)(rate * 75);
            // Child 3 is shown once the task is complete and child 4 while it is incomplete.
            if (!taskService.GetTaskIsComplete(achievementTaskList[i].id))
            {
                rowPrefab.transform.GetChild(3).gameObject.SetActive(false);
                rowPrefab.transform.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                rowPrefab.transform.GetChild(3).gameObject.SetActive(true);
                rowPrefab.transform.GetChild(4).gameObject.SetActive(false);
            }

            // For a claimed reward, an effect is added under child 3 and its BoxCollider is
            // disabled, so that object stops receiving collider-based clicks.
            if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(achievementTaskList[i].id))
            {
                GameObject texiao = UnityEngine.Object.Instantiate(Resources.Load("particles/renwuwancheng")) as GameObject;
                texiao.transform.parent = rowPrefab.transform.GetChild(3);
                texiao.transform.localPosition = new Vector3(3f, 12f, -2000f);
                texiao.transform.localScale = new Vector3(1f, 1f, 1f);
                rowPrefab.transform.GetChild(3).GetComponent<BoxCollider>().enabled = false;
            }
        }
        // Leaves the container holding the achievement rows visible and the daily list hidden.
        taskRow.transform.GetChild(0).gameObject.SetActive(true);
        taskRow.transform.GetChild(1).gameObject.SetActive(false);

    }

    /// <summary>
    /// Claims the current main task and advances to the next one. Buttons stay frozen until
    /// GetMainTaskRewardTexiao finishes, about 1.5 s later.
    /// </summary>
    public void GetMainTaskReward()
    {
        MyButton.isFreeze = true;

        IList<int> removeIdList = new List<int>();

        // The old task is captured before the step changes, because GetMainTasks returns the next
        // task once the step is incremented.
        Task oldTask = taskService.GetMainTasks();

        int oldTaskId = oldTask.id;

        removeIdList.Add(oldTaskId);

        // The old id leaves the active set, the step increments, and the new task is added only if
        // one exists. After the last step an empty list is passed.
        taskService.ReduceUnactiveTask(removeIdList);
        taskService.SetMainTasksStep(taskService.GetMainTasksStep() + 1);

        IList<int> addIdList = new List<int>();

        if (taskService.GetMainTasks() != null)
            addIdList.Add(taskService.GetMainTasks().id);
        taskService.AddActiveTask(addIdList);

        // Rewards come from the old task, not the newly active one.
        for (int i = 0; i < oldTask.rewards.Count; i++)
        {
            ServiceFactory.SharedFactory.GetRewardService().CollectReward(oldTask.rewards[i].rewardType, oldTask.rewards[i].rewardCount);

        }

        taskService.SetTaskIsGetReward(oldTaskId, true);
        //				Flurry统计
        IDictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE_TASK_ID", oldTaskId.ToString());
        FlurryAgent.logEvent("TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE", parameter, false);

        Vector3 rewardTipPosition = new Vector3(26.29065f, 120f, 0f);
        ConmonPop.passShowSimpleMessage(this, rewardTipPosition, "领取成功", true);
        // Effects and the final refresh run in the coroutine, so the reward icons still show the
        // old task while the effects play.
        StartCoroutine(GetMainTaskRewardTexiao());
    }

    /// <summary>
    /// Attaches one pooled effect to each current reward icon, waits, then re-renders the new main
    /// task and unfreezes buttons.
    /// </summary>
    IEnumerator GetMainTaskRewardTexiao()
    {
        GameObject reward = mainTaskList.transform.GetChild(1).gameObject;

        for (int i = 0; i < reward.transform.childCount; i++)
        {
            GameObject getMainTaskRewardTexiao = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/linqujiangli");
            // Each effect goes back to the pool after 1.4 s, before the 1.5 s wait below ends.
            ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getMainTaskRewardTexiao, 1.4f);
            getMainTaskRewardTexiao.transform.parent = reward.transform.GetChild(i).transform;

            // Scale and offset depend on the instantiated reward prefab's clone name. Unknown
            // names get unit scale at the origin.
            if (reward.transform.GetChild(i).name == "PlayerCardBook(Clone)")
            {
                getMainTaskRewardTexiao.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                getMainTaskRewardTexiao.transform.localPosition = new Vector3(0f, 3.430802f, 0f);
            }
            else if (reward.transform.GetChild(i).name == "TailContainer(Clone)")
            {
                getMainTaskRewardTexiao.transform.localScale = new Vector3(1.3333f, 1.3333f, 1.3333f);
                getMainTaskRewardTexiao.transform.localPosition = new Vector3(-9.499023f, 9.826559f, 0f);
            }
            else if (reward.transform.GetChild(i).name == "PetCardBook(Clone)")
            {
                getMainTaskRewardTexiao.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                getMainTaskRewardTexiao.transform.localPosition = new Vector3(-12.74878f, 14.96596f, 0f);
            }
            else
            {
                getMainTaskRewardTexiao.transform.localScale = Vector3.one;
                getMainTaskRewardTexiao.transform.localPosition = Vector3.zero;
            }
        }

        yield return new WaitForSeconds(1.5f);

        Task getRewardTask = taskService.GetMainTasks();

        // If the new task asks for tail equipment and a tail is already equipped, one unit of
        // progress is reported right away.
        if (getRewardTask.targetType == TaskService.TARGET_TYPE_TAIL_EQUIPMENT
            && ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
        {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_TAIL_EQUIPMENT, 1);
        }

        //更换一些基础信息

        RefreshMainTasks();
        MyButton.isFreeze = false;

    }

    /// <summary>
    /// Grants the daily task's rewards, marks it claimed, and checks whether the whole day is now
    /// finished.
    /// </summary>
    public void DailyTaskGetReward(int taskId)
    {

        Task getRewardTask = taskService.GetAssignTask(taskId);

        for (int i = 0; i < getRewardTask.rewards.Count; i++)
        {
            ServiceFactory.SharedFactory.GetRewardService().CollectReward(getRewardTask.rewards[i].rewardType, getRewardTask.rewards[i].rewardCount);
        }
        taskService.SetTaskIsGetReward(taskId, true);
        //				Flurry统计
        IDictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE_TASK_ID", taskId.ToString());
        FlurryAgent.logEvent("TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE", parameter, false);

        IList<Task> todayDailyTaskList = ServiceFactory.SharedFactory.GetTaskService().GetTodayDailyTasks();

        bool isCompleteAllDailyTask = true;

        // A task clears the day only if its progress reaches its target and its reward is taken.
        // One failing task keeps the flag false.
        foreach (Task t in todayDailyTaskList)
        {
            if (t.targetCount > ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(t.id))
            {
                isCompleteAllDailyTask = false;

            }
            if (!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(t.id))
            {
                isCompleteAllDailyTask = false;
            }
        }

        // The task being claimed is marked before this scan, so the claim that completes the set
        // is the one that reports progress.
        if (isCompleteAllDailyTask)
        {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_COMPLETE_TASK, 1);
        }
        // Rebuilds the rows so the claimed task switches to its third state.
        RefreshDailyTasks();

        Vector3 rewardTipPosition = new Vector3(0, 120, 0);
        UIAudioController.sharedUIAudio().DailyTaskGetRewardAudio.Play();
        ConmonPop.passShowSimpleMessage(this, rewardTipPosition, "领取成功", true);
    }

    /// <summary>
    /// Shows the main tab, swaps the button pairs, and re-renders the main task.
    /// </summary>
    public void MainTaskShow()
    {
        dailyTaskList.SetActive(false);
        mainTaskList.SetActive(true);
        activeMainTaskButton.SetActive(true);
        unActiveMainTaskButton.SetActive(false);
        activeDailyTaskButton.SetActive(false);
        unActiveDailyTaskButton.SetActive(true);
        RefreshMainTasks();

    }

    /// <summary>
    /// Mirror of MainTaskShow for the daily tab.
    /// </summary>
    public void dailyTaskShow()
    {
        mainTaskList.SetActive(false);
        dailyTaskList.SetActive(true);
        activeMainTaskButton.SetActive(false);
        unActiveMainTaskButton.SetActive(true);
        activeDailyTaskButton.SetActive(true);
        unActiveDailyTaskButton.SetActive(false);
        RefreshDailyTasks();
    }
    public void TaskPanelShow()
    {
        // Clears previous panels with deferred destroy plus detach, so the new panel becomes child
        // 0 as InitializeData expects.
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {

                UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
            }
            transform.DetachChildren();
        }

        GameObject taskPanel = GameObject.Instantiate(Resources.Load("PagePrefab/TaskPageContainerNew")) as GameObject;
        taskPanel.transform.parent = transform;
        taskPanel.transform.localScale = Vector3.one;
        taskPanel.transform.localPosition = Vector3.zero;
        UIAudioController.sharedUIAudio().taskBookTexiaoAudio.Play();
        // Must run after the instantiate, because it reads the new child 0 and its children.
        InitializeData();

        taskActiveController.SetActive(true);
        isFromTaskPage = false;
        // The panel opens on the achievement view.
        RefreshAchievementTask();
        StartCoroutine(OpenTexiao());
    }
    /// <summary>
    /// Plays an opening effect under the panel and destroys it after 2 s.
    /// </summary>
    IEnumerator OpenTexiao()
    {
        GameObject renwushutexiao = (GameObject)Instantiate(Resources.Load("particles/renwushu"));
        renwushutexiao.transform.parent = taskActiveController.transform;
        renwushutexiao.transform.localScale = Vector3.one;
        renwushutexiao.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(2);
        Destroy(renwushutexiao);
    }

    /// <summary>
    /// Removes the panel, tells listeners to refresh task state, and clears the static flag.
    /// </summary>
    public void TaskPanelHide()
    {
        Destroy(transform.GetChild(0).gameObject);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TASK_STATE_REFRESH);
        isFromTaskPage = false;

    }

    /// <summary>
    /// Removes the panel without posting TASK_STATE_REFRESH and leaves isFromTaskPage as set.
    /// </summary>
    public void TaskPanelCoinShortageHide()
    {
        Destroy(transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Logs the click, then navigates through the home controller according to the main task's
    /// taskTypeForDaliy.
    /// </summary>
    public void GotoTaskPageButton()
    {

        Task t = taskService.GetMainTasks();

        //flurry统计
        IDictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO_TASK_ID", t.id.ToString());
        FlurryAgent.logEvent("TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO", parameter, false);



        if (t.taskTypeForDaliy == TaskService.TASK_GOTO_PLAY_GAME)
        {
            homeContrler.HomeGotoToolBuy();

        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_TAIL_PAGE)
        {
            homeContrler.HomeGoToTail();

        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_BUY_PLAYER)
        {

            homeContrler.HomeGotoCardMarket();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_PLAYER_PAGE)
        {


            homeContrler.HomeGoToPlayer();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_TOOL_PAGE)
        {

            homeContrler.HomeGoToBadgeToolUpgrade();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_BADGE_PAGE)
        {

            homeContrler.HomeGoToBadgeTask();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_EVENT)
        {

            homeContrler.HomeGoToEvent();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_PET)
        {
            homeContrler.HomeGotoPet();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_STAMINA)
        {
            homeContrler.HomeGotoStaminaMarket();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_BUY_COIN)
        {
            homeContrler.HomeGotoCoinMarket();
        }
        else if (t.taskTypeForDaliy == TaskService.TASK_GOTO_DAILY_TASK)
        {
            // Daily-task goals stay inside the panel: switch tabs and return without hiding.
            dailyTaskShow();
            return;
        }
        // Reached by every other type, including unmatched ones, so the panel closes after any
        // navigation.
        TaskPanelHide();

    }

    /// <summary>
    /// Delays showing rewardZhang by 0.05 s after a refresh finds the main task complete.
    /// </summary>
    IEnumerator WaitForPalyZhang()
    {
        yield return new WaitForSeconds(0.05f);
        rewardZhang.SetActive(true);
    }

}
