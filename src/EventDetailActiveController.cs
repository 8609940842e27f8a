/*
 * Drives an event detail page. When it is shown through navigation, it rebuilds the page from a
 * prefab, finds child objects by fixed index paths, and fills labels, bonus cards, rank prize
 * panels and the team box from the event, user and lineup services. Start registers this object
 * for navigation and event-detail notifications. The refresh handlers rely on the show handler
 * having run first, because it creates the page and caches the services and child objects they
 * use. A static step flag makes starting a game take two presses: the first switches to a pre-game
 * panel, and the second runs a coroutine that spends a limit count, plays an effect and starts the
 * game in event mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventDetailActiveController : MonoBehaviour {
	private IEventService eventService;
	private IEventLocalService eventLocalService;
	private ITaskService taskService;

	/// <summary>
	/// Event being shown. It is set from the show notification and read by StartEventGame and
	/// ActualStartEventGame, while RefreshMilestoneMark takes its own id from its notification.
	/// </summary>
	private int eventId;
	/// <summary>
	/// Static, so every instance shares it. NORMAL means the next start press opens the pre-game
	/// panel, and PRE_GO means it launches the game. Each show resets it to NORMAL.
	/// </summary>
	public static EventDetailStep eventDetailStep;

	/// <summary>
	/// eventDetailController, eventDetails and teamController are set by InitializeData on each
	/// show and stay null until the page is first shown; preloader is set in Start.
	/// </summary>
	private GameObject eventDetailController;
	private GameObject eventDetails;
	private GameObject teamController;
	private GameObject preloader;

	/// <summary>
	/// Local position of the first rank prize panel. RefreshDetail sets it per event before use: y
	/// -705 for type 1 events, -685 otherwise.
	/// </summary>
	private Vector3 initialPosition=new Vector3(0,-685,0);
	/// <summary>
	/// The first team card sits at x -77, and with teamIntervalX of 77 slots 0, 1 and 2 land at
	/// -77, 0 and 77.
	/// </summary>
	private Vector3 teamInitialPosition=new Vector3(-77,0,0);

	/// <summary>
	/// Vertical step between stacked rank prize panels.
	/// </summary>
	private float eventIntervalY=105f;
	private float teamIntervalX=77f;

	// Use this for initialization
	private void Start () {
		// Takes the first child of the UIPreLoader object; if Find returns null because that
		// object is absent, this line throws.
		preloader = GameObject.Find ("UIPreLoader").transform.GetChild(0).gameObject;
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_EVENT_DETAIL_OPEN_PREGO);
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_EVENT_DETAIL_REFRESH_TEAMBOX);
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_EVENT_DETAIL_REFRESH_MILESTONE_MARK);

		// Observed names are the navigation show/hide constant plus the step name, which line up
		// with the handler names UiNavigationShowEVENT_DETAIL_PAGE and
		// UiNavigationHideEVENT_DETAIL_PAGE.
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW+NavigationStep.EVENT_DETAIL_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE+NavigationStep.EVENT_DETAIL_PAGE.ToString());
	}

	/// <summary>
	/// Must run after the new container is parented, because child 0 of this object is taken as the
	/// page root. It then caches the three services and the detail and team sub-objects through
	/// fixed child indices.
	/// </summary>
	private void InitializeData(){
		
		eventDetailController=transform.GetChild(0).gameObject;

		// The particle object is added under child 6 only when no child of that name exists, so
		// repeated calls on the same page do not stack copies.
		if (eventDetailController.transform.GetChild(6).FindChild ("saishihuizhang") == null) {
			GameObject saishihuizhang = (GameObject)Instantiate (Resources.Load ("particles/saishihuizhang"));
			saishihuizhang.name = "saishihuizhang";
			saishihuizhang.transform.parent = eventDetailController.transform.GetChild (6).transform;
			saishihuizhang.transform.localScale = Vector3.one;
			saishihuizhang.transform.localPosition = Vector3.zero;
			saishihuizhang.transform.localPosition = new Vector3 (1.520709f, 230.8716f, -140.0099f);			
		}

		eventService =ServiceFactory.SharedFactory.GetEventService ();
		eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService ();
		taskService = ServiceFactory.SharedFactory.GetTaskService ();
		eventDetails = eventDetailController.transform.GetChild (0).gameObject;
		teamController= eventDetailController.transform.GetChild (3).GetChild(0).gameObject;
	}

	/// <summary>
	/// Rebuilds the whole page on every show, then fills it for the event id carried by the
	/// notification.
	/// </summary>
	public void UiNavigationShowEVENT_DETAIL_PAGE(Notification notif){
		if (transform.childCount > 0) {
			for(int i=0;i<transform.childCount;i++){
				Destroy(transform.GetChild(i).gameObject);
			}
			// Destroy only takes effect at the end of the frame, so DetachChildren empties the
			// child list now; without it GetChild(0) in InitializeData could return the old page
			// instead of the new container.
			transform.DetachChildren();
		}
		GameObject eventPrefab = (GameObject)Instantiate (Resources.Load ("PagePrefab/EventDetailPageContainer"));	
		eventPrefab.transform.parent = transform;
		eventPrefab.transform.localScale = Vector3.one;
		eventPrefab.transform.localPosition = Vector3.zero;

		// Called only after the new container is attached, since it resolves child 0 of this
		// object.
		InitializeData ();

		// The data table must hold an int under this key; a missing key unboxes null and a value
		// of another type fails the cast, both throwing.
		eventId=(int)notif.data[EventPageActiveController.EVENT_ID_KEY];
		eventDetailStep = EventDetailStep.NORMAL;

		// Shows the detail view (children 0 and 4) and hides the pre-game view (children 1 and 5),
		// the same state ReturnToNormal sets.
		eventDetailController.transform.GetChild(0).gameObject.SetActive (true);
		eventDetailController.transform.GetChild(1).gameObject.SetActive (false);

		eventDetailController.transform.GetChild(4).gameObject.SetActive (true);
		eventDetailController.transform.GetChild(5).gameObject.SetActive (false);
		

		// Contents are filled only when this static flag is set; otherwise the page keeps what the
		// prefab holds.
		if (EventLocalService.isNormalDetailPage) {
			RefreshDetail (eventId);
		}

		// Type 0 events and all other types each use their own guide id. The guide step starts
		// only when that id's first-time flag is set and no guide index is active (-1), and the id
		// is marked before the finger prompt is posted. ActiveRecycle is called for the id either
		// way.
		if (eventLocalService.GetAssignEventInfo(eventId).eventType==0) {
			//新人赛新手指引
			if (ServiceFactory.SharedFactory.GetGuideService ().GetIsFirstLigtGuide (28) && ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex() == -1) {
				ServiceFactory.SharedFactory.GetGuideService ().SetIsFirstLigtGuide (28);
				ServiceFactory.SharedFactory.GetGuideService ().SetGuideIndex (28);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
			}
			string[] arry = new string[]{"28"};
			ServiceFactory.SharedFactory.GetGuideService ().ActiveRecycle (arry);
		} else {
			//限时赛新手指引
			if(ServiceFactory.SharedFactory.GetGuideService ().GetIsFirstLigtGuide (44) && ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex() == -1){
				ServiceFactory.SharedFactory.GetGuideService ().SetIsFirstLigtGuide (44);
				ServiceFactory.SharedFactory.GetGuideService ().SetGuideIndex (44);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
			}
			string[] arry = new string[]{"44"};
			ServiceFactory.SharedFactory.GetGuideService ().ActiveRecycle (arry);
		}

	}

	/// <summary>
	/// Destroys only the first child, the container added by the show handler; the cached
	/// references then point at destroyed objects until the next show.
	/// </summary>
	public void UiNavigationHideEVENT_DETAIL_PAGE(){
		Destroy(transform.GetChild(0).gameObject);
	}
	/// <summary>
	/// 刷新里程碑奖励显示 
	/// </summary>
	public void RefreshMilestoneMark(Notification notif){
		// Uses the id from this notification, not the eventId field. It relies on
		// eventLocalService and eventDetails having been set by an earlier show.
		int eventId=(int)notif.data[EventPageActiveController.EVENT_ID_KEY];
		EventInfo eventInfo = eventLocalService.GetAssignEventInfo (eventId);
		eventDetails.transform.GetChild (1).GetComponent<EventMilestoneRefresh>().RefreshMilestone(eventInfo,EventLocalService.isNormalDetailPage);
	}


	/// <summary>
	/// Fills one bonus card. It clears the card's holder (child 1), shows the card and parents a
	/// fresh reward object with a scale and offset chosen by the first letter of goods.type. It
	/// then hides one child of that object (index 0, 7 or 5 by kind, the same index RefreshDetail
	/// treats as the reward's count label) and writes the score addition into the card's label.
	/// goods.type must be non-empty or Substring throws.
	/// </summary>
	private void BasicInfoCardShow(Transform additionItem,EventAdditionGoods goods){
		
		for (int i = 0; i < additionItem.GetChild (1).childCount; i++) {
			Destroy (additionItem.GetChild (1).GetChild(i).gameObject);
		}
		additionItem.gameObject.SetActive (true);
		string abbrName = goods.type.Substring (0, 1);

		GameObject item = RewardService.GetRewardGameObject (goods.type);
		if (abbrName.Equals("c")){
			item.transform.parent = additionItem.GetChild (1).transform;
			item.transform.localScale = new Vector3 (0.62f, 0.62f, 0.62f);
			item.transform.localPosition=new Vector3(-210,0,0);
			item.transform.GetChild (0).gameObject.SetActive (false);
		} else if (abbrName.Equals("b")) {
			item.transform.parent = additionItem.GetChild (1).transform;
			item.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			item.transform.localPosition = Vector3.zero;
			item.transform.localPosition = new Vector3 (-205f, -5f, 0f);
			item.transform.GetChild (7).gameObject.SetActive (false);
		} else if (abbrName.Equals("p")) {
			item.transform.parent = additionItem.GetChild (1).transform;
			item.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			item.transform.localPosition=new Vector3(-200.0f,-7.5f,0.0f);
			item.transform.GetChild (5).gameObject.SetActive (false);
		}
		additionItem.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = goods.scoreAddition.ToString();
	}

	/// <summary>
	/// Fills every part of the detail page for one event. It sets the name, saves the event as
	/// underway, redraws the team box, sets the rank label and rule text, builds up to five bonus
	/// cards and refreshes milestones. It then rebuilds the stacked rank prize panels and shows or
	/// hides the limit counter by event type.
	/// </summary>
	private void RefreshDetail(int eventId){
		EventInfo eventInstance = eventLocalService.GetAssignEventInfo (eventId);
		// Child 0 of this object is the same object as eventDetailController; its child 9 is also
		// toggled by PreGoShow and ReturnToNormal.
		transform.GetChild (0).GetChild (9).GetChild(0).GetComponent<UILabel> ().text = eventInstance.name;
		eventLocalService.SaveUnderwayEventId (eventInstance.eventId);

		RefreshTeamBox ();

		GameObject basicLeftItem = eventDetails.transform.GetChild (1).GetChild(0).gameObject;
		GameObject eventRankInfo=eventDetails.transform.GetChild (3).gameObject;

		eventDetails.transform.GetChild (2).GetChild (1).name = eventId.ToString ();
		//刷新排行榜
		int groupId=ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(eventId,ServiceFactory.SharedFactory.GetUserService().GetUserOpenID());
		// isUpdate is only logged; the label depends on groupId and rankId alone.
		bool isUpdate=eventLocalService.GetUpdateEventRankDataSuccess(eventId);
		int rankId=eventLocalService.GetUserRankInEvent(eventId);
		Debug.LogError (groupId + "组ID"+isUpdate+"是否上传成功");
		// Rank is zero-based, so rankId 0 shows 1 and rankId 9 shows 10. A group id of -1 or a
		// negative rank shows the fixed unranked text instead.
		if (groupId>-1&&rankId>=0) {
			Debug.LogError (groupId + "组ID名次"+eventLocalService.GetUserRankInEvent(eventId));
			eventDetails.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = (rankId+1).ToString();
		} else {
			eventDetails.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = "未上榜";
		}

		eventDetails.transform.GetChild (4).GetChild (1).GetComponent<UILabel> ().text = eventInstance.ruleDesc;

		// Old prize panels are only queued for destruction, so they remain in the hierarchy
		// alongside the new ones until the frame ends.
		for(int i=0;i<eventRankInfo.transform.childCount;i++){
			Destroy (eventRankInfo.transform.GetChild (i).gameObject);
		}

		GameObject additionItem1=eventDetails.transform.GetChild (0).GetChild(1).gameObject;
		GameObject additionItem2=eventDetails.transform.GetChild (0).GetChild(2).gameObject;
		GameObject additionItem3=eventDetails.transform.GetChild (0).GetChild(3).gameObject;
		GameObject additionItem4=eventDetails.transform.GetChild (0).GetChild(4).gameObject;
		GameObject additionItem5=eventDetails.transform.GetChild (0).GetChild(5).gameObject;
		// Collects score-bonus entries from five character, two pet and two tail ids, skipping any
		// equal to -1. Each id becomes a code of letter, zero and id, with an extra zero for ids
		// below 10: character 7 gives c007, 12 gives c012, and 100 gives c0100.
		List<EventAdditionGoods> goodsList = new List<EventAdditionGoods> ();
        if (eventInstance.scoreMutipleCharacterId0 != -1)
        {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleCharacterId0 < 10) {
				goods.type = "c00" + eventInstance.scoreMutipleCharacterId0.ToString ();
			} else {
				goods.type = "c0" + eventInstance.scoreMutipleCharacterId0.ToString ();
			}
			goods.scoreAddition=eventInstance.characterScoreMutiple0;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleCharacterId1 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleCharacterId1 < 10) {
				goods.type = "c00" + eventInstance.scoreMutipleCharacterId1.ToString ();
			} else {
				goods.type = "c0" + eventInstance.scoreMutipleCharacterId1.ToString ();
			}
			goods.scoreAddition=eventInstance.characterScoreMutiple1;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleCharacterId2 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleCharacterId2 < 10) {
				goods.type = "c00" + eventInstance.scoreMutipleCharacterId2.ToString ();
			} else {
				goods.type = "c0" + eventInstance.scoreMutipleCharacterId2.ToString ();
			}
			goods.scoreAddition=eventInstance.characterScoreMutiple2;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleCharacterId3 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleCharacterId3 < 10) {
				goods.type = "c00" + eventInstance.scoreMutipleCharacterId3.ToString ();
			} else {
				goods.type = "c0" + eventInstance.scoreMutipleCharacterId3.ToString ();
			}
			goods.scoreAddition=eventInstance.characterScoreMutiple3;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleCharacterId4 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleCharacterId4 < 10) {
				goods.type = "c00" + eventInstance.scoreMutipleCharacterId4.ToString ();
			} else {
				goods.type = "c0" + eventInstance.scoreMutipleCharacterId4.ToString ();
			}
			goods.scoreAddition=eventInstance.characterScoreMutiple4;
			goodsList.Add (goods);
		}
	    if (eventInstance.scoreMutiplePetId1 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutiplePetId1 < 10) {
				goods.type = "p00" + eventInstance.scoreMutiplePetId1.ToString ();
			} else {
				goods.type = "p0" + eventInstance.scoreMutiplePetId1.ToString ();
			}
			goods.scoreAddition=eventInstance.petScoreMutiple1;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutiplePetId2 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutiplePetId2 < 10) {
				goods.type = "p00" + eventInstance.scoreMutiplePetId2.ToString ();
			} else {
				goods.type = "p0" + eventInstance.scoreMutiplePetId2.ToString ();
			}
			goods.scoreAddition=eventInstance.petScoreMutiple2;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleTailId1 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleTailId1 < 10) {
				goods.type = "b00" + eventInstance.scoreMutipleTailId1.ToString ();
			} else {
				goods.type = "b0" + eventInstance.scoreMutipleTailId1.ToString ();
			}
			goods.scoreAddition=eventInstance.tailScoreMutiple1;
			goodsList.Add (goods);
		}
		if (eventInstance.scoreMutipleTailId2 != -1) {
			EventAdditionGoods goods = new EventAdditionGoods ();
			if (eventInstance.scoreMutipleTailId2 < 10) {
				goods.type = "b00" + eventInstance.scoreMutipleTailId2.ToString ();
			} else {
				goods.type = "b0" + eventInstance.scoreMutipleTailId2.ToString ();
			}
			goods.scoreAddition=eventInstance.tailScoreMutiple2;
			goodsList.Add (goods);
		}
	

		// Only five card slots exist, and entry i goes to slot i+1 under eventDetails child 0.
		// Characters are added first and tails last, so with nine entries the two pets and two
		// tails are dropped. Slots without an entry are left as they are.
		for (int i = 0; i < goodsList.Count; i++) {
			if (i > 4) {
				break;
			}
			GameObject item = eventDetails.transform.GetChild (0).GetChild (i + 1).gameObject;
			BasicInfoCardShow (item.transform,goodsList[i]);
		}

		// The same milestone refresh that RefreshMilestoneMark runs on notification.
		eventDetails.transform.GetChild (1).GetComponent<EventMilestoneRefresh>().RefreshMilestone(eventInstance,EventLocalService.isNormalDetailPage);
		// Type 1 events start the prize list 20 units lower.
		if (eventInstance.eventType==1) {
			initialPosition= new Vector3(0,-705,0);
		} else {
			initialPosition=new Vector3(0,-685,0);
		}

		// Builds one panel per prize tier, stacked downward. For a type 1 event the panel for i=2
		// sits at x 53.5, y -705 - 2*105 = -915. Each tier's rankPrize list needs at least three
		// entries, since indices 0, 1 and 2 are read.
		for(int i=0;i<eventInstance.eventFinalRankPrize.Count;i++){
			
			GameObject rankPrizePanel = (GameObject)Instantiate (Resources.Load ("UI/Event/RankPrizeRankPanel"));
			rankPrizePanel.name = i.ToString();
			rankPrizePanel.transform.parent =  eventRankInfo.transform;
			rankPrizePanel.transform.localPosition = new Vector3 (initialPosition.x+53.5f, initialPosition.y-i*eventIntervalY, initialPosition.z);
			rankPrizePanel.transform.localScale = Vector3.one;

			rankPrizePanel.transform.GetChild (1).GetComponent<UILabel> ().text =eventInstance.eventFinalRankPrize[i].rankStart.ToString()+" ~ ";
			rankPrizePanel.transform.GetChild (2).GetComponent<UILabel> ().text = eventInstance.eventFinalRankPrize[i].rankEnd.ToString();
			// The first letter of the main reward picks how it is displayed: t uses sprites, while
			// c, b and p use a full reward object.
			string typeName = eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Substring (0, 1);
			if (typeName.Equals ("t")) {
				string[] rewardSprite = RewardService.GetRewardSprite (eventInstance.eventFinalRankPrize [i].rankPrize [0].type,false);
				// These four t codes use the large sprite in child 3, sized 83 by 82, with their
				// name text in child 4; t013 and t014 are then narrowed to 70 by 83.
				if (eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t011") || eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t012") || eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t013") || eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t014")) {
					GameObject tx = rankPrizePanel.transform.GetChild (3).gameObject;
					tx.GetComponent<UISprite> ().spriteName = rewardSprite [1];
					tx.transform.localPosition = new Vector3 (-125f,27.0f, 0);
					tx.GetComponent<UISprite>().width=83;
					tx.GetComponent<UISprite>().height=82;
					rankPrizePanel.transform.GetChild (4).GetComponent<UILabel> ().text = rewardSprite [0];
					if (eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t013") || eventInstance.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t014")) {
						tx.GetComponent<UISprite>().width=70;
						tx.GetComponent<UISprite>().height=83;
					}
				} else {
					// Other t rewards use the child 9 widget, and children 3 and 4 are destroyed.
					// Because Destroy is deferred to the end of the frame, the indices 5, 6, 8 and
					// 9 used later in this iteration still resolve.
					rankPrizePanel.transform.GetChild (9).GetChild (1).GetComponent<UISprite> ().spriteName = rewardSprite [1];
					rankPrizePanel.transform.GetChild (9).GetChild (0).GetComponent<UILabel> ().text = eventInstance.eventFinalRankPrize [i].rankPrize [0].count.ToString();
					rankPrizePanel.transform.GetChild (9).gameObject.SetActive (true);
					Destroy (rankPrizePanel.transform.GetChild (3).gameObject);
					Destroy (rankPrizePanel.transform.GetChild (4).gameObject);
				}
			} else {
				// For object rewards the child 3 sprite is turned off and the reward object sits
				// inside it. The object's count label text is copied to child 4, which is then
				// hidden, and the label itself is shrunk and moved under the object.
				rankPrizePanel.transform.GetChild (3).GetComponent<UISprite> ().enabled = false;
				GameObject item = RewardService.GetRewardGameObject (eventInstance.eventFinalRankPrize [i].rankPrize [0].type);
				if (typeName.Equals ("c")) {
					item.transform.parent = rankPrizePanel.transform.GetChild (3).transform;
					item.transform.localScale = new Vector3 (0.62f, 0.62f, 0.62f);
					item.transform.localPosition = Vector3.zero;
					item.transform.localPosition = new Vector3 (item.transform.localPosition.x + 9.5f, item.transform.localPosition.y - 5f, item.transform.localPosition.z);
					GameObject eventNumber = item.transform.GetChild (0).gameObject;
					rankPrizePanel.transform.GetChild (4).GetComponent<UILabel> ().text = eventNumber.GetComponent<UILabel> ().text;
					rankPrizePanel.transform.GetChild (4).gameObject.SetActive (false);
					eventNumber.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
					eventNumber.transform.localPosition = new Vector3 (0f, -88f, 0f);
					eventNumber.GetComponent<UILabel> ().fontSize = 66;
					eventNumber.GetComponent<UILabel> ().effectStyle = UILabel.Effect.None;
				} else if (typeName.Equals ("b")) {
					item.transform.parent = rankPrizePanel.transform.GetChild (3).transform;
					item.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					item.transform.localPosition = Vector3.zero;
					item.transform.localPosition = new Vector3 (item.transform.localPosition.x + 19.5f, item.transform.localPosition.y-12f, item.transform.localPosition.z);
					GameObject eventNumber = item.transform.GetChild (7).gameObject;
					rankPrizePanel.transform.GetChild (4).GetComponent<UILabel> ().text = eventNumber.GetComponent<UILabel> ().text;
					rankPrizePanel.transform.GetChild (4).gameObject.SetActive (false);
					eventNumber.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
					eventNumber.transform.localPosition = new Vector3 (-10f, -56f, 0f);
					eventNumber.GetComponent<UILabel> ().fontSize = 52;
				} else if (typeName.Equals ("p")) {
					item.transform.parent = rankPrizePanel.transform.GetChild (3).transform;
					item.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					item.transform.localPosition = Vector3.zero;
					item.transform.localPosition = new Vector3 (item.transform.localPosition.x + 20.5f, item.transform.localPosition.y-14f, item.transform.localPosition.z);
					GameObject eventNumber = item.transform.GetChild (5).gameObject;
					rankPrizePanel.transform.GetChild (4).GetComponent<UILabel> ().text = eventNumber.GetComponent<UILabel> ().text;
					rankPrizePanel.transform.GetChild (4).gameObject.SetActive (false);
					eventNumber.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
					eventNumber.transform.localPosition = new Vector3 (-12f, -56f, 0f);
					eventNumber.GetComponent<UILabel>().fontSize=52;
				}
			}
			// rankPrize[2] fills children 5 and 6 and rankPrize[1] fills child 9 when they are t
			// rewards. If the main reward already used child 9, rankPrize[1] overwrites it.
			if (eventInstance.eventFinalRankPrize [i].rankPrize [2].type.Substring (0, 1).Equals ("t")) {
				string[] rewardSprite = RewardService.GetRewardSprite (eventInstance.eventFinalRankPrize [i].rankPrize [2].type,false);
				rankPrizePanel.transform.GetChild (5).GetComponent<UISprite> ().spriteName = rewardSprite [1];
				rankPrizePanel.transform.GetChild (6).GetComponent<UILabel> ().text = eventInstance.eventFinalRankPrize [i].rankPrize [2].count.ToString ();
			}
			if (eventInstance.eventFinalRankPrize [i].rankPrize [1].type.Substring (0, 1).Equals ("t")) {
				string[] rewardSprite = RewardService.GetRewardSprite (eventInstance.eventFinalRankPrize [i].rankPrize [1].type,false);
				rankPrizePanel.transform.GetChild (9).GetChild (1).GetComponent<UISprite> ().spriteName = rewardSprite [1];
				rankPrizePanel.transform.GetChild (9).GetChild (0).GetComponent<UILabel> ().text = eventInstance.eventFinalRankPrize [i].rankPrize [1].count.ToString ();
			}
			// The last tier's panel hides its child 8.
			if(i==eventInstance.eventFinalRankPrize.Count-1) {
				rankPrizePanel.transform.GetChild (8).gameObject.SetActive (false);
			}

		}

		// Type 0 hides the limit counter and moves one label. Other types show the current count
		// from GetEventLimitCount over the limit, for example 2/3; ActualStartEventGame lowers
		// that count by one per play.
		if (eventInstance.eventType==0) {//新人赛
			eventDetailController.transform.GetChild (2).GetChild (0).gameObject.SetActive (false);
			eventDetailController.transform.GetChild (2).GetChild (1).GetChild (0).GetChild (0).GetChild (0).gameObject.SetActive (false);//限时赛挑战次数不可见
			eventDetailController.transform.GetChild (2).GetChild (1).GetChild (0).GetChild (1).GetChild (0).gameObject.SetActive (false);
			eventDetailController.transform.GetChild (2).GetChild (1).GetChild (0).GetChild (2).GetChild (0).gameObject.transform.localPosition=new Vector3(17,-16,0f);
			eventDetailController.transform.GetChild (2).GetChild (1).GetChild (0).GetChild (2).GetChild (1).gameObject.SetActive (false);

		} else {//限时赛
			eventDetailController.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = eventLocalService.GetEventLimitCount(eventInstance,false).ToString()+"/"+eventInstance.limitCount.ToString();
		}
	}

	/// <summary>
	/// Attaches a particle effect to the multiplier display, waits two seconds, then destroys it.
	/// </summary>
	private IEnumerator OpenTexiao(){
		GameObject renwushutexiao=(GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		renwushutexiao.transform.parent=teamController.transform.GetChild(0).transform;
		renwushutexiao.transform.localScale=Vector3.one;
		renwushutexiao.transform.localPosition=new Vector3(0.5f,-43.4229f,-120f);

		yield return new WaitForSeconds (2.0f);
		Destroy (renwushutexiao);
	}

	/// <summary>
	/// Redraws the team box: the base score multiplier label, an optional effect, lock icons for
	/// three slots and a display card for each filled lineup slot.
	/// </summary>
	private void RefreshTeamBox(){
		GameObject teamCard = teamController.transform.GetChild (1).GetChild(0).gameObject;
		GameObject lineUpSlotList = teamController.transform.GetChild (1).GetChild (1).gameObject;//上阵槽
		// The change flag is read before SetLastScoreMultiplier stores the new value, and the
		// effect plays only when the flag was set.
		bool isChange = ServiceFactory.SharedFactory.GetUserInfoService ().GetScoreMultiplierIsChange();
		float baseScore = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier (true);
		ServiceFactory.SharedFactory.GetUserInfoService().SetLastScoreMultiplier (baseScore);
		// The f1 format keeps one decimal, so 2 shows as 2.0.
		teamController.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<UILabel> ().text = baseScore.ToString ("f1");
		if (isChange) {
			StartCoroutine (OpenTexiao ());
		}
		for (int i = 0; i < teamCard.transform.childCount; i++) {
			Destroy (teamCard.transform.GetChild (i).gameObject);
		}

		// GetLineUp must return at least three ids, since slots 0 to 2 are read; -1 marks an empty
		// slot.
		int[] array = ServiceFactory.SharedFactory.GetLineUpService ().GetLineUp ();

		for(int i = 0; i < 3; i++){
			bool slotUnLock=ServiceFactory.SharedFactory.GetLineUpService().GetSlotStatusIsUnLock(i);
			// Child 0 shows when the slot is unlocked and child 1 when it is locked, so exactly
			// one of the two is active.
			lineUpSlotList.transform.GetChild (i).GetChild (0).gameObject.SetActive (slotUnLock);
			lineUpSlotList.transform.GetChild (i).GetChild (1).gameObject.SetActive (!slotUnLock);

			if (array [i] != -1) {//战队队员选择
				GameObject cardRegionPrefab = (GameObject)Instantiate (Resources.Load ("UI/Player/PlayerCard"));
				cardRegionPrefab.name = i.ToString ();
				cardRegionPrefab.transform.parent = teamCard.transform;
				cardRegionPrefab.transform.localPosition= new Vector3(teamInitialPosition.x + i * teamIntervalX, teamInitialPosition.y, teamInitialPosition.z);
				cardRegionPrefab.transform.localScale=new Vector3(0.56f,0.56f,0.56f);

				// Input and drag components are removed so the card only displays its data here.
				Destroy (cardRegionPrefab.transform.GetComponent<MyButton>());
				Destroy (cardRegionPrefab.transform.GetComponent<tk2dUIItem>());
				Destroy (cardRegionPrefab.transform.GetComponent<BoxCollider>());
				Destroy (cardRegionPrefab.transform.GetComponent<UIDragScrollView>());

				cardRegionPrefab.transform.GetComponent<CardSelfControl>().CardSelfRenewal(ServiceFactory.SharedFactory.GetCardService().GetCard(array[i]),CardStatus.NORMAL);
			}
		}
	}

	/// <summary>
	/// Runs the second start press. It saves the event as underway, reloads milestone tasks, spends
	/// one limit count where it applies, plays an effect and waits, then sets event mode, unfreezes
	/// buttons, handles the mystery box and starts the game.
	/// </summary>
	private IEnumerator ActualStartEventGame(){
		EventInfo eventInstance = eventLocalService.GetAssignEventInfo(eventId);
		eventLocalService.SaveUnderwayEventId(eventInstance.eventId);

		// Milestone tasks are cleared first and then one is added per landmark prize, unless the
		// event is type 1, which starts with none.
		taskService.ReduceEventMilestoneTask ();
		//加载里程碑
        if (eventInstance.eventType!=1){
			for (int i = 0; i < eventInstance.eventLandMarkPrize.Count; i++) {
				taskService.AddEventMilestoneTask (eventLocalService.GetAssignEventTask (eventLocalService.GetEventTaskIdByEventId (eventInstance.eventId, i)));
		    }
		}
		// The count is spent only when no guide is active, and never for type 0 events; with 3
		// left the label then reads 2/3.
		if (ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () == -1) {
			int eventLimitCount = eventLocalService.GetEventLimitCount (eventInstance,false);
			if (eventInstance.eventType != 0) {
				eventLocalService.SetEventLimitCount (eventInstance, eventLimitCount - 1);
				eventDetailController.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = (eventLimitCount - 1).ToString()+"/"+eventInstance.limitCount.ToString();
			}
		}

	

		GameObject texiao = (GameObject)Instantiate (Resources.Load ("particles/saishitiaozhancishu"));
		GameObject texiaoParent= eventDetailController.transform.GetChild (2).gameObject;
		texiao.transform.parent = texiaoParent.transform;
		texiao.transform.localScale=Vector3.one;
		texiao.transform.localPosition = new Vector3 (8.855301f, -350.5399f, 0);
		// Waits 0.6 s while the effect plays. StartEventGame sets MyButton.isFreeze to true once
		// this coroutine reaches this wait, and the next lines clear it.
		yield return new WaitForSeconds (0.6f);
		ServiceFactory.SharedFactory.GetGameModeService ().SetLastGameMode(GameModeService.EVENT_MODE);

		MyButton.isFreeze = false;

		ServiceFactory.SharedFactory.GetSkillService ().SetAllGameSkillList ();
		// The task KPI is counted only when a box is active, and this check comes before
		// UseMyseriousBox is called.
		if (ServiceFactory.SharedFactory.GetToolService ().GetActiveMyseriousBox () != null) {
			Debug.LogError ("nima");
			ServiceFactory.SharedFactory.GetTaskService ().OnKPIChanged (TaskService.TARGET_TYPE_MYSTERIOUS_USE, 1);
		}
		ServiceFactory.SharedFactory.GetToolService ().UseMyseriousBox();
		// Only type 1 events pass true to StartGame.
		if (eventInstance.eventType!=1) {
			GameStarter.SharedGameStarter.StartGame(GameModeService.EVENT_MODE, false);
		} else {
			GameStarter.SharedGameStarter.StartGame(GameModeService.EVENT_MODE, true);
		}
         yield return null;
	}
		
	public void StartEventGame(){
		// The score multiplier is stored before any check, even when the start is refused.
		UserInfoService.userEventScore = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier (true);
		// With no stamina the start is refused with a shortage notification, unless a guide index
		// is active, in which case it goes on.
		if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount () <=0 ) { //体力不足
			if (ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () != -1) { // 新手指引

			} else {
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_STAMINA_SHORTAGE);
				return;
			}
		}
		EventInfo eventInstance = eventLocalService.GetAssignEventInfo(eventId);
		// The first press in NORMAL opens the pre-game panel; a press in PRE_GO launches the game.
		if (eventDetailStep == EventDetailStep.NORMAL) {
			if (eventInstance.eventType == 0) {
				PreGoShow ();
			} else {
				// Events other than type 0 need at least one count left; at zero a general popup
				// with a fixed message is posted and the step stays NORMAL.
				int eventLimitCount = eventLocalService.GetEventLimitCount (eventInstance, false);
				if (eventLimitCount >= 1) {
					PreGoShow ();
				} else {
					Debug.Log ("Don't have limit Count");
					UIPreloader.isPassGuideActive = true;
					Hashtable table = new Hashtable();
					table.Add (ConmonPop.GENERAL_MESSAGE_KEY,"今日挑战次数已用尽~");
					NotificationCenter.DefaultCenter.PostNotification (this,NotificationConstant.UI_GENERAL_POP,table);
				}
			}
		} else {
			// StartCoroutine runs ActualStartEventGame up to its first wait before returning, so
			// the freeze set next applies after the count is spent and lasts until the coroutine
			// clears it.
			StartCoroutine (ActualStartEventGame ());
			MyButton.isFreeze = true;
		}
	}

	/// <summary>
	/// Switches to the pre-game view. It sets the title label in child 7, hides children 0, 4 and
	/// 9, and shows children 1 and 5. It also sets the step so the next StartEventGame launches the
	/// game.
	/// </summary>
	public void PreGoShow(){
		eventDetailStep = EventDetailStep.PRE_GO;

		eventDetailController.transform.GetChild (7).GetComponent<UILabel> ().text = "赛事道具";

		eventDetailController.transform.GetChild (0).gameObject.SetActive (false);
		eventDetailController.transform.GetChild (1).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (1).GetChild(0).GetChild(0).gameObject.SetActive (false);

		eventDetailController.transform.GetChild (4).gameObject.SetActive (false);
		eventDetailController.transform.GetChild (5).gameObject.SetActive (true);

		eventDetailController.transform.GetChild (9).gameObject.SetActive (false);
	}
	/// <summary>
	/// Reverses PreGoShow and resets the step to NORMAL; both methods leave the first child of
	/// child 1's first child hidden.
	/// </summary>
	public void ReturnToNormal(){
		eventDetailStep = EventDetailStep.NORMAL;

		eventDetailController.transform.GetChild (7).GetComponent<UILabel> ().text = "赛事详情";

		eventDetailController.transform.GetChild (0).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (1).gameObject.SetActive (false);
		eventDetailController.transform.GetChild (1).GetChild(0).GetChild(0).gameObject.SetActive (false);

		eventDetailController.transform.GetChild (4).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (5).gameObject.SetActive (false);

		eventDetailController.transform.GetChild (9).gameObject.SetActive (true);

	}

}

