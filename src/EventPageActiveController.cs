/*
 * Builds the event list page whenever navigation shows it. Start subscribes to show and hide
 * notifications and caches two services. On show, the handler replaces every child with a fresh
 * container prefab and caches parts of it. It may then fill the list and start guide step 26.
 * RefreshEventList keeps the events whose activeType is 0. It picks up to two eventType 0 events
 * with FilterEvent, appends the other kinds, and creates one panel per event. Each panel is
 * positioned by its index and styled by its type, status, prize and limit count. On hide, the
 * handler destroys the container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventPageActiveController : MonoBehaviour
{
    /// <summary>
    /// Key under which the event id travels in the navigation hashtable that EventPanelButton posts
    /// to open the detail page.
    /// </summary>
    public static string EVENT_ID_KEY = "EVENT_ID_KEY";
    private IUserInfoService userInfoService;
    private IEventLocalService eventLocalService;
    private Vector3 initialPosition;
    /// <summary>
    /// Vertical spacing between panels: panel i starts at 200 - 202*i, so i = 2 sits at y = -204
    /// before any offset.
    /// </summary>
    private float eventIntervalY = 202f;

    private GameObject eventController;
    private GameObject eventList;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.EVENT_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.EVENT_PAGE.ToString());

        // RefreshEventList reads both services, so they must be assigned before a show
        // notification leads there.
        this.userInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
        this.eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService();
    }

    /// <summary>
    /// Depends on the container prefab layout: its child 0 is the controller, whose child 0 is the
    /// list and whose child 3 hosts the particle effect.
    /// </summary>
    private void InitializeData()
    {
        this.eventController = transform.GetChild(0).gameObject;
        // The particle is added only when no child with that name exists, so repeated calls do not
        // stack copies.
        if (eventController.transform.GetChild(3).FindChild("saishihuizhang") == null)
        {
            GameObject eventCounter = (GameObject)GameObject.Instantiate(Resources.Load("particles/saishihuizhang"));
            // The name is set to match the FindChild lookup above, so later calls can find this
            // instance.
            eventCounter.name = "saishihuizhang";
            eventCounter.transform.parent = eventController.transform.GetChild(3).transform;
            eventCounter.transform.localScale = Vector3.one;
            eventCounter.transform.localPosition = new Vector3(1.520716f, 228.327f, -140.0099f);
        }
        this.eventList = eventController.transform.GetChild(0).gameObject;
    }


    public void UiNavigationShowEVENT_PAGE()
    {
        // Destroy is deferred until the end of the frame, so DetachChildren removes the old pages
        // right away; otherwise GetChild(0) in InitializeData could still return an old page.
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            transform.DetachChildren();
        }

        GameObject defaultPage = GameObject.Instantiate(Resources.Load("PagePrefab/EventPageContainer")) as GameObject;
        defaultPage.transform.parent = transform;
        defaultPage.transform.localPosition = Vector3.zero;
        defaultPage.transform.localScale = Vector3.one;

        // Must come after the new container is parented, because InitializeData reads
        // transform.GetChild(0).
        this.InitializeData();

        // Panels are built only when this static flag is set; otherwise the container stays empty.
        if (EventLocalService.isNormalDetailPage)
        {
            this.RefreshEventList();
        }

        // Guide 26 starts only if its first-time flag is still set and no guide is running (index
        // -1); the flag is cleared and the index set, so it fires once.
        if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(26) && (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1))
        {
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(26);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(26);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }

        string[] unActive ={"26"};
        ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(unActive);
        FlurryAgent.logEvent("PET_FLURRY_AGENT_OPEN_PET_PAGE");

    }

    /// <summary>
    /// Assumes the container is child 0; with no children GetChild throws.
    /// </summary>
    public void UiNavigationHideEVENT_PAGE()
    {
        Destroy(transform.GetChild(0).gameObject);
    }

    private void RefreshEventList()
    {
        int eventCoinCount = this.userInfoService.GetEventCoinCount();
        // The "#,0" format adds group separators, e.g. 12345 becomes "12,345" under an English
        // culture, and 0 shows as "0".
        this.eventController.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = string.Format("{0:#,0}", eventCoinCount);

        // The old panels are destroyed at frame end, so they stay children while the new panels
        // are added in this call.
        for (int i = 0; i < eventList.transform.childCount; i++)
        {
            Destroy(eventList.transform.GetChild(i).gameObject);
        }
        IList<EventInfo> allEvents = this.eventLocalService.GetAllEvents();
        
        Debug.Log((allEvents == null) + "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        this.initialPosition = new Vector3(0f, 200f, 0f);

        // The date-change flag is computed once and reused for every GetEventLimitCount call,
        // including the one at the panel's count label.
        bool isDateChange = this.eventLocalService.DateChange(EventLocalService.EVENT_LIMIT_DATE_CHANGE_PREFIX);
        for (int i = 0; i < allEvents.Count; i++)
        {
            this.eventLocalService.GetEventLimitCount(allEvents[i], isDateChange);
        }

        IList<EventInfo> dailyEvents = new List<EventInfo>();
        IList<EventInfo> outLineDailyEvents = new List<EventInfo>();

        IList<EventInfo> tempDailyEvents = new List<EventInfo>();

        // Only events with activeType 0 are kept: eventType 0 goes to the daily list and any other
        // eventType to the second list; all other events are dropped.
        for (int i = 0; i < allEvents.Count; i++)
        {
            // 日常赛
            if (allEvents[i].eventType == 0 && allEvents[i].activeType == 0)
            {
                dailyEvents.Add(allEvents[i]);
            }
            else if (allEvents[i].eventType != 0 && allEvents[i].activeType == 0 )
            {
                outLineDailyEvents.Add(allEvents[i]);
            }
        }

        IList<EventInfo> firstDailyEvents = new List<EventInfo>();

        
        Debug.Log("daily event count "+dailyEvents.Count);
        // At most two daily events are shown, and the second pick excludes the first; with no
        // daily events both stay null and only the other events are shown.
        EventInfo fistEvent = this.FilterEvent(dailyEvents, null);
        EventInfo secondEvent = null;

        if (fistEvent != null)
        {
            secondEvent = this.FilterEvent(dailyEvents, fistEvent);

        }
        else
        {
            Debug.LogError("firstEvent is null");
        }
        
        if (fistEvent != null)
        {
            firstDailyEvents.Add(fistEvent);
        }
        
        if (secondEvent != null)
        {
            firstDailyEvents.Add(secondEvent);
        }

        // Order matters: the chosen daily events come first, and the index i below sets each
        // panel's vertical slot.
        for (int i = 0; i < firstDailyEvents.Count; i++)
        {
            tempDailyEvents.Add(firstDailyEvents[i]);
        }

        for (int i = 0; i < outLineDailyEvents.Count; i++)
        {
            tempDailyEvents.Add(outLineDailyEvents[i]);
        }

        bool isFirstEvent = false;
        for (int i = 0; i < tempDailyEvents.Count; i++)
        {
            // EventType 2 is skipped below badge level 2, but i still advances, so its slot is
            // left empty.
            if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() < 2 && tempDailyEvents[i].eventType == 2)
            {
                continue;
            }

            GameObject eventPanel = (GameObject)GameObject.Instantiate(Resources.Load("UI/Event/EventPanel"));
            // Child 10 carries the event id as its name; EventPanelButton parses it back with
            // int.Parse on click.
            eventPanel.transform.GetChild(10).gameObject.name = tempDailyEvents[i].eventId.ToString();
            eventPanel.transform.parent = this.eventList.transform;
            eventPanel.transform.localScale = Vector3.one;
            if (tempDailyEvents[i].eventType == 0)
            {
                eventPanel.transform.localPosition = new Vector3(this.initialPosition.x, this.initialPosition.y - this.eventIntervalY * i, this.initialPosition.z);
                eventPanel.transform.GetChild(2).GetComponent<UILabel>().text = "日常赛";
                eventPanel.name = "MyDailyEvent";
                // A daily event at i > 0 hides its label and two markers, moves up 20, and sets
                // isFirstEvent, which lifts later panels by 24. For example, a second daily event
                // at i = 1 sits at 200 - 202 + 20 = 18, and a weekly event at i = 2 sits at 200 -
                // 404 + 24 = -180.
                if (i > 0)
                {
                    eventPanel.transform.GetChild(2).gameObject.SetActive(false);
                    eventPanel.transform.GetChild(10).GetChild(0).gameObject.SetActive(false);
                    eventPanel.transform.GetChild(10).GetChild(1).gameObject.SetActive(false);
                    isFirstEvent = true;
                    eventPanel.transform.localPosition = new Vector3(eventPanel.transform.localPosition.x, eventPanel.transform.localPosition.y + 20f, eventPanel.transform.localPosition.z);
                }
            }
            else if (tempDailyEvents[i].eventType == 1)
            {
                if (isFirstEvent)
                {
                    eventPanel.transform.localPosition = new Vector3(this.initialPosition.x, this.initialPosition.y - this.eventIntervalY * i + 24f, this.initialPosition.z);
                }
                else
                {
                    eventPanel.transform.localPosition = new Vector3(this.initialPosition.x, this.initialPosition.y - this.eventIntervalY * i, this.initialPosition.z);
                }
                eventPanel.transform.GetChild(2).GetComponent<UILabel>().text = "周赛";
                eventPanel.name = "MyWeekEvent";
            }
            else
            {
                eventPanel.transform.localPosition = new Vector3(this.initialPosition.x, this.initialPosition.y - this.eventIntervalY * i + (isFirstEvent ? 24f : 0f), this.initialPosition.z);
            }
            //prize
            String rewardType = String.Empty;
            // When prizeFromLandMark is 1, the first rank prize of the first final rank entry is
            // shown; otherwise the last mark prize of the last landmark entry is shown.
            if (tempDailyEvents[i].prizeFromLandMark == 1)
            {

                rewardType = tempDailyEvents[i].eventFinalRankPrize[0].rankPrize[0].type;
            }
            else
            {
                rewardType = tempDailyEvents[i].eventLandMarkPrize[tempDailyEvents[i].eventLandMarkPrize.Count - 1].markPrize[tempDailyEvents[i].eventLandMarkPrize[tempDailyEvents[i].eventLandMarkPrize.Count - 1].markPrize.Count - 1].type;
            }

            // The reward icon is placed at half scale at (225, -41) inside the panel; its child 0
            // is hidden and two sprites under child 5 get depth 5.
            GameObject reward = RewardService.GetRewardGameObject(rewardType);
            reward.transform.parent = eventPanel.transform;
            reward.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            reward.transform.localPosition = new Vector3(225f, -41f, 0f);
            reward.transform.GetChild(0).gameObject.SetActive(false);
            reward.transform.GetChild(5).GetChild(0).GetComponent<UISprite>().depth = 5;
            reward.transform.GetChild(5).GetChild(1).GetComponent<UISprite>().depth = 5;

            EventStatus eventStatus = this.eventLocalService.GetEventStatus(tempDailyEvents[i]);
            
            // Status picks the overlay: PRE_OPEN shows child 6; CLOSED shows children 6 and 8;
            // NOT_IN_WINDOW shows child 4 with the daily window in two-digit form (9 becomes
            // "09"); any other status shows child 5 with the used count and "/" plus the limit,
            // e.g. "3" and "/5".
            if (eventStatus == EventStatus.PRE_OPEN)
            {
                eventPanel.transform.GetChild(6).gameObject.SetActive(true);
            }
            else if (eventStatus == EventStatus.CLOSED)
            {
                eventPanel.transform.GetChild(6).gameObject.SetActive(true);
                eventPanel.transform.GetChild(8).gameObject.SetActive(true);
            }
            else if (eventStatus == EventStatus.NOT_IN_WINDOW)
            {
                eventPanel.transform.GetChild(4).gameObject.SetActive(true);
                eventPanel.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = tempDailyEvents[i].dailyStartTimeHhour.ToString("d2");
                eventPanel.transform.GetChild(4).GetChild(1).GetComponent<UILabel>().text = tempDailyEvents[i].dailyStartTimeMinute.ToString("d2");

                eventPanel.transform.GetChild(4).GetChild(2).GetComponent<UILabel>().text = tempDailyEvents[i].dailyEndTimeHour.ToString("d2");
                eventPanel.transform.GetChild(4).GetChild(3).GetComponent<UILabel>().text = tempDailyEvents[i].dailyEndTimeMinute.ToString("d2");

            }
            else
            {
                eventPanel.transform.GetChild(5).gameObject.SetActive(true);
                eventPanel.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = this.eventLocalService.GetEventLimitCount(tempDailyEvents[i], isDateChange).ToString();
                eventPanel.transform.GetChild(5).GetChild(1).GetComponent<UILabel>().text = "/" + tempDailyEvents[i].limitCount.ToString();
            }
			UILabel eventName = eventPanel.transform.GetChild(0).GetComponent<UILabel>();
			eventName.text = tempDailyEvents[i].name;
			// The name colour depends on eventType 0, 1 or 2; any other type keeps the prefab's
			// colours.
			if (tempDailyEvents[i].eventType == 0) {
				eventName.color = new Color(0x87 / 255f, 0x2d / 255f, 0x0A / 255f);
				eventName.effectColor = new Color(1, 0xdb / 255f, 0x72 / 255f);
			} else if (tempDailyEvents[i].eventType == 1) {
				eventName.color = new Color(1, 1, 1);
				eventName.effectColor = new Color(0x71 / 255f, 0x0C / 255f, 0xaf / 255f);
			} else if (tempDailyEvents[i].eventType == 2) {
				eventName.color = new Color(0x51 / 255f, 0x51 / 255f, 0x51 / 255f);
				eventName.effectColor = new Color(1, 1, 1);
			}
            eventPanel.transform.GetChild(3).GetComponent<UILabel>().text = tempDailyEvents[i].desc;
            eventPanel.transform.GetChild(1).GetComponent<UITexture>().mainTexture = ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages(tempDailyEvents[i].eventBackGroundName);
        }
    }


    /// <summary>
    /// Selection order: the OPEN contest with the earliest start, then the NOT_OPEN contest with
    /// the earliest start, then the CLOSED contest with the latest end. Failing all three, it takes
    /// the first element that is not excluded. Returns null only for an empty list or when
    /// the only candidate is excluded.
    /// </summary>
    EventInfo FilterEvent(IList<EventInfo> dailyEvents, EventInfo exclude = null)
    {
        EventInfo result = null;
        
        // First pass: among non-excluded OPEN events, pick the earliest startDate; strict < keeps
        // the earlier list entry on ties.
        for (int j = 0; j < dailyEvents.Count; j++)
        {
            if(dailyEvents[j] == exclude)
            {
                continue;
            }
            
            if (eventLocalService.GetEventStatus(dailyEvents[j]) == EventStatus.OPEN)
            {
                if (result == null || dailyEvents[j].startDate < result.startDate)
                {
                    result = dailyEvents[j];
                }
            }

        }

        if (result == null)
        {
            for (int j = 0; j < dailyEvents.Count; j++)
            {
                if (dailyEvents[j] == exclude)
                {
                    continue;
                }
                
                if (eventLocalService.GetEventStatus(dailyEvents[j]) == EventStatus.PRE_OPEN)
                {
                    if (result == null || dailyEvents[j].startDate < result.startDate)
                    {
                        result = dailyEvents[j];
                    }
                }
            }

            if (result == null)
            {
                for (int j = 0; j < dailyEvents.Count; j++)
                {
                    if (dailyEvents[j] == exclude)
                    {
                        continue;
                    }
                    
                    if (eventLocalService.GetEventStatus(dailyEvents[j]) == EventStatus.CLOSED)
                    {
                        if (result == null || dailyEvents[j].endDate > result.endDate)
                        {
                            result = dailyEvents[j];
                        }
                    }
                }
            }
        
            // Fallback: result == null in the loop condition stops at the first non-excluded
            // element.
            for (int j = 0; result == null && j < dailyEvents.Count; j++)
            {
                if (dailyEvents[j] != exclude)
                {
                    result = dailyEvents[j];
                }
            }
        }

        return result;
    }
}
