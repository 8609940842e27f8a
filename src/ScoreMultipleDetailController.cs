/*
 * Builds and refreshes a panel that breaks the score multiplier down into its sources. The panel
 * opens from a notification, a click or navigation. Each open logs an analytics event, reports a
 * task counter, activates the cached panel root and calls RefreshScoreDetailUI. That refresh reads
 * the lineup cards, the pet and tail in use, the badge level and, on the event page, the last
 * underway event's bonuses. It clones a template row for each present source, stacks the rows 71
 * units apart, and places the totals, six tool rows and passive skill rows beneath, each block
 * positioned from the one above. Row colors come from CalculateColor or GetColor by source type
 * and rank, and the services cached in Start must be set before any show call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Drives the score-multiplier detail panel; UI elements are reached by fixed child indices under
/// the panel root, so reordering children in the scene changes which labels get written.
/// </summary>
public class ScoreMultipleDetailController : MonoBehaviour {

	//game object
	private GameObject scoreMultipleDetailController = null;

	//service
	private ICardService cardService;
	/// <summary>
	/// Services are fetched once in Start and read by the refresh and color helpers, so they stay
	/// null until Start has run.
	/// </summary>
	private ILineUpService lineupService;
	private ITailService tailService;
	private IGameDataService gameDataService;
	private IBadgeService badgeService;
	//==============Variable for tracking analysis=========================
	public static string IS_EVENT_DETAIL_PAGE = "IS_EVENT_DETAIL_PAGE";  //在赛事界面=true
	//=======================================================================

	private float lableDistance = 30+41;
	// Use this for initialization
	void Start () {
		// Registers for the show notification, whose payload ScoreMultipleDetailShow expects to
		// carry the IS_EVENT_DETAIL_PAGE flag.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SCORE_MULTIPLE_DETAIL_SHOW);
		
		// The first child of this object is the panel root that show and hide toggle and that
		// every refresh walks by child index.
		scoreMultipleDetailController = this.transform.GetChild(0).gameObject;
		cardService = ServiceFactory.SharedFactory.GetCardService ();
		lineupService = ServiceFactory.SharedFactory.GetLineUpService ();
		tailService = ServiceFactory.SharedFactory.GetTailService ();
		gameDataService = ServiceFactory.SharedFactory.GetGameDataService ();
		badgeService = ServiceFactory.SharedFactory.GetBadgeService ();
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the panel by deactivating its root; rows built by the last refresh stay in place until
	/// the next refresh destroys them.
	/// </summary>
	public void ScoreMultipleDetailHide()
	{
        scoreMultipleDetailController.SetActive(false);
	}
	/// <summary>
	/// Notification entry point: the payload must hold a bool under IS_EVENT_DETAIL_PAGE, which
	/// decides whether event bonuses are shown.
	/// </summary>
	public void ScoreMultipleDetailShow(Notification notif)
	{
		#region analistic_info
		bool isDetailPage = (bool)notif.data [IS_EVENT_DETAIL_PAGE];
		ActualScoreMultipleDetailShow (isDetailPage);
		#endregion
	}

	/// <summary>
	/// Click entry point; it opens the plain view without event bonuses.
	/// </summary>
	public void ClickScoreMultipleDetailShow()
	{
		ActualScoreMultipleDetailShow (false);
	}

	/// <summary>
	/// Shared open path. Every call logs the analytics event and adds 1 to the look-score-addition
	/// task counter, so reopening the panel counts again; it then activates the panel and rebuilds
	/// all rows.
	/// </summary>
	public void ActualScoreMultipleDetailShow(bool isDetailPage = false)
	{
		FlurryAgent.logEvent ("SCORE_MULTIPLE_FLURRY_AGENT_OPEN_SCORE_MULTIPLE_PAGE", null, false);
		//任务完成
		ITaskService taskSer = ServiceFactory.SharedFactory.GetTaskService ();
		taskSer.OnKPIChanged (TaskService.TARGET_TYPE_LOOK_SCORE_ADDITION, 1);

		//---  refresh data
        scoreMultipleDetailController.SetActive(true);
		//---- refresh UI-----
		RefreshScoreDetailUI (isDetailPage);
	}
	/// <summary>
	/// Navigation entry point; it uses the default flag, so event bonuses are not shown.
	/// </summary>
	public void UiNavigationShowSCORE_ADDTION()
	{
		ActualScoreMultipleDetailShow (); 
	}
	//hide
	public void UiNavigationHideSCORE_ADDTION()
	{
		// Navigation hide uses the same deactivation as ScoreMultipleDetailHide.
		ScoreMultipleDetailHide ();
	}

	//----刷新详情UI-------
	private void RefreshScoreDetailUI(bool isDetailPage){
		//------ 显示基础得分倍率
		scoreMultipleDetailController.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = UserInfoService.SharedUserInfoService.GetBaseScoreMultiplier(isDetailPage).ToString("f1");
		//------设置各项得分数据
		int[] lineup = lineupService.GetLineUp();
		// Player table that turns each card's characterId into a display name; it is indexed by
		// characterId below.
		JsonData players = PlayerDataProvider.getPlayers();
		//--- 设置人物得分倍率UI
		GameObject cardParent = scoreMultipleDetailController.transform.GetChild (3).GetChild (0).gameObject;
		// Counts rows created in this refresh; the count sets each new row's offset and locates
		// the last row for the totals block.
		int showLableNumbers = 0;//需要显示的得分个数
		//隐藏所有之间的label:从第三个开始往后，因为前三张卡片不能往上移动
		GameObject defaultLabel = cardParent.transform.GetChild (0).gameObject;
		// Destroy only takes effect at the end of the frame, so old rows are still children while
		// new ones are added. staleLables records how many of them sit between the two kept
		// children and the new rows; with 2 kept and 5 old children it is 5, and the first new row
		// lands at index 7.
		int staleLables = Mathf.Max (0, cardParent.transform.childCount - 2);
		//删除之前所有动态添加的lable
		for (int i = 0; i < cardParent.transform.childCount; i++) {
			// Children 0 and 1 are kept, and child 0 is the template cloned below; everything from
			// index 2 on, including last refresh's rows and its position marker, is destroyed.
			if (i > 1) {
				GameObject.Destroy(cardParent.transform.GetChild (i).gameObject);
			}
		}
		//---获取关卡技能列表
		EventInfo extraData1;
		// Event bonuses are looked up only on the event detail page; otherwise extraData1 stays
		// null and every row shows just its base multiplier.
		if(isDetailPage){
			// Reads the id stored as the last underway event and loads that event's bonus table,
			// which may come back null.
			int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
			extraData1 = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
		}else{
			extraData1 = null;
		}
		//-------
		for (int i = 0; i < lineup.Length; i++) {
			// A lineup slot of -1 is empty and gets no row, so rows stay packed with no gaps:
			// slots [5, -1, 8] give two consecutive rows.
			if (lineup[i] != -1) {
				showLableNumbers ++;
				Debug.LogError(lineup[i]);
				GameObject lable;
				// Assigning transform.parent keeps the clone's world transform, so scale and local
				// position are reset right after; row n sits (n-1)*71 below the template, e.g. the
				// third row is 142 units down.
				lable = Instantiate(defaultLabel) as GameObject;
				lable.transform.parent = defaultLabel.transform.parent;
				lable.transform.localScale = Vector3.one;
				lable.transform.localPosition = defaultLabel.transform.localPosition+new Vector3(0, -(showLableNumbers-1) * lableDistance, 0);
				lable.SetActive(true);
				//得分
				Card temp = cardService.GetCard(lineup[i]);
				int id = temp.characterId;
				
				JsonData player = players[id];
				lable.transform.GetChild(0).GetComponent<UILabel>().text = player["name"].ToString()+"Lv"+temp.level;
				//根据星级设置相应颜色
				Color textColor = CalculateColor (3, temp.topStar);
				lable.transform.GetChild(0).GetComponent<UILabel>().color = textColor;
				//得分倍率
				float multiVal =  ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(temp.topStar, temp.level, temp.characterId);
				
				// Both checks are needed because the detail flag can be true while the event
				// lookup returned null.
				if (isDetailPage&&extraData1!=null) {
					//获取该角色的得分倍率
					float cardExtraMul;
					// Checks the event's five character bonus slots in order; the first match
					// wins, and -1 marks no bonus.
					if(temp.characterId==extraData1.scoreMutipleCharacterId0){
						cardExtraMul = extraData1.characterScoreMutiple0;
					}else if(temp.characterId==extraData1.scoreMutipleCharacterId1){
						cardExtraMul = extraData1.characterScoreMutiple1;
					}else if(temp.characterId==extraData1.scoreMutipleCharacterId2){
						cardExtraMul = extraData1.characterScoreMutiple2;
					}else if(temp.characterId==extraData1.scoreMutipleCharacterId3){
						cardExtraMul = extraData1.characterScoreMutiple3;
					}else if(temp.characterId==extraData1.scoreMutipleCharacterId4){
						cardExtraMul = extraData1.characterScoreMutiple4;
					}else{
						cardExtraMul = -1;
					}
					//====判断是否有关卡特殊加成
					if (cardExtraMul == -1) {
						//没有额外加成
						lable.transform.GetChild (3).gameObject.SetActive (false);
						// Without a bonus the marker at child 3 is hidden and only the base value
						// is shown.
						lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
					} else {
						//有额外加成
						lable.transform.GetChild (3).gameObject.SetActive (true);
						// With a bonus the marker is shown and the bonus is appended in NGUI color
						// markup, red up to [-]: base 1.46 with bonus 2 gives x1.5[ff2400]x2倍[-].
						// The bonus has no decimals, so 2.4 would read x2.
						lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1")+"[ff2400]x"+cardExtraMul.ToString("f0")+"倍[-]";
					}
				} else {
					//非详情页或者没有额外加成
					lable.transform.GetChild (3).gameObject.SetActive (false);
					// Outside the event page, or when no event was found, the row shows the base
					// value only.
					lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
				}
				
			}
		}
		//宠物
		Pet temppet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		// The pet row appears only when a pet is in use and is named pet; it follows the card
		// rows, so with three cards it is the fourth row.
		if (temppet != null) {
			showLableNumbers ++;
			GameObject lable;
			lable = Instantiate(defaultLabel) as GameObject;
			lable.transform.parent = defaultLabel.transform.parent;
			lable.transform.localScale = Vector3.one;
			lable.transform.localPosition = defaultLabel.transform.localPosition+new Vector3(0, -(showLableNumbers-1) * lableDistance, 0);
			lable.SetActive(true);
			lable.name = "pet";
			//得分
			lable.transform.GetChild(0).GetComponent<UILabel>().text = temppet.name+"Lv"+temppet.level;
			//根据星级设置相应颜色
			Color textColor = CalculateColor (2, temppet.quality);
			lable.transform.GetChild(0).GetComponent<UILabel>().color = textColor;
			//得分倍率
			float multiVal =  ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(temppet.quality, temppet.level);
			if (isDetailPage&&extraData1!=null) {
				//get the extra multiplier for card
				float cardExtraMul;
				// Pets have two event bonus slots, checked in order, with the same -1 no-bonus
				// marker as cards.
				if(temppet.id==extraData1.scoreMutiplePetId1){
					cardExtraMul = extraData1.petScoreMutiple1;
				}else if(temppet.id==extraData1.scoreMutiplePetId2){
					cardExtraMul = extraData1.petScoreMutiple2;
				}else{
					cardExtraMul = -1;
				}
				if (cardExtraMul == -1) {
					//没有额外加成
					lable.transform.GetChild (3).gameObject.SetActive (false);
					lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
				} else {
					//有额外加成
					lable.transform.GetChild (3).gameObject.SetActive (true);
					lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1")+"[ff2400]x"+cardExtraMul.ToString("f0")+"倍[-]";
				}
			} else {
				//没有额外加成
				lable.transform.GetChild (3).gameObject.SetActive (false);
				lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
			}
		}
		//拖拽
		Tail temptail = tailService.GetUsedTail ();
		// The tail row follows the pet row with the same pattern, colored by category 1, where
		// only top levels 20 and 25 get a color.
		if (temptail != null) {
			showLableNumbers ++;
			GameObject lable;
			lable = Instantiate(defaultLabel) as GameObject;
			lable.transform.parent = defaultLabel.transform.parent;
			lable.transform.localScale = Vector3.one;
			lable.transform.localPosition = defaultLabel.transform.localPosition+new Vector3(0, -(showLableNumbers-1) * lableDistance, 0);
			lable.SetActive(true);
			//根据品质设置相应颜色
			Color textColor = CalculateColor (1, temptail.topLevel);
			lable.transform.GetChild(0).GetComponent<UILabel>().color = textColor;
			lable.transform.GetChild(0).GetComponent<UILabel>().text = temptail.name+"Lv"+temptail.level;
			//得分倍率
			float multiVal = ServiceFactory.SharedFactory.GetGameDataService().GetTailScoreMultiplyValue (temptail.topLevel, temptail.level);
			if (isDetailPage&&extraData1!=null) {
				//get the extra multiplier for card
				float cardExtraMul;
				// Checks the two tail bonus slots in order; -1 means no bonus.
				if(temptail.id==extraData1.scoreMutipleTailId1){
					cardExtraMul = extraData1.tailScoreMutiple1;
				}else if(temptail.id==extraData1.scoreMutipleTailId2){
					cardExtraMul = extraData1.tailScoreMutiple2;
				}else{
					cardExtraMul = -1;
				}
				if (cardExtraMul == -1) {
					//没有额外加成
					lable.transform.GetChild (3).gameObject.SetActive (false);
					lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
				} else {
					//有额外加成
					lable.transform.GetChild (3).gameObject.SetActive (true);
					lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1")+"[ff2400]x"+cardExtraMul.ToString("f0")+"倍[-]";
				}
			} else {
				//没有额外加成
				lable.transform.GetChild (3).gameObject.SetActive (false);
				lable.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
			}
		}
		//奖章
		int tempBadgeLevel = badgeService.GetBadgeLevel ();
		// A badge row is added only for a level above zero. Its name comes from GetNextBadgeName
		// and its color from GetBadageColor at level + 1, so level 1 takes the color listed for 2.
		if (tempBadgeLevel > 0) {
			showLableNumbers++;
			GameObject lable;
			lable = Instantiate (defaultLabel) as GameObject;
			lable.transform.parent = defaultLabel.transform.parent;
			lable.transform.localScale = Vector3.one;
			lable.transform.localPosition = defaultLabel.transform.localPosition + new Vector3 (0, -(showLableNumbers - 1) * lableDistance, 0);
			lable.SetActive (true);
			lable.name = "badage";
			lable.transform.GetChild (0).GetComponent<UILabel> ().text = badgeService.GetNextBadgeName (tempBadgeLevel);
			float multiVal = badgeService.GetBadgeScoreMultiple ( tempBadgeLevel);
			lable.transform.GetChild (2).GetComponent<UILabel> ().text = "x" + multiVal.ToString ("f1");
			Color textColor = GetBadageColor (tempBadgeLevel + 1);
			lable.transform.GetChild (0).GetComponent<UILabel> ().color = textColor;
		}
		Debug.LogError (showLableNumbers);
		//----- 设置总计
		GameObject sumposition = new GameObject("postion");
		sumposition.transform.parent = cardParent.transform;
		// The end-of-run block is anchored through a temporary child. Its y is taken from the
		// last row added this time (child 1 when none), skipping children still pending destroy,
		// then moved 100 further down. The world position is
		// then copied to sumParent, because sumParent has a different parent.
		Vector3 temPosition = new Vector3 (0, -100 + cardParent.transform.GetChild (showLableNumbers == 0 ? 1 : showLableNumbers + 1 + staleLables).localPosition.y, 0);
		// Worked case: with 5 stale children and 3 new rows, the rows sit at indices 7 to 9 and
		// the index expression gives 3 + 1 + 5 = 9; with no rows it falls back to child 1.
		sumposition.transform.localPosition = temPosition;
		GameObject sumParent = scoreMultipleDetailController.transform.GetChild(3).GetChild(1).gameObject;
		sumParent.transform.position = sumposition.transform.position;
		//------设置显示
		GameObject extraParent = sumParent.transform.GetChild(0).gameObject;
		// Lays the three totals rows 71 apart starting from child 0's position; SetJiesuanData
		// fills all three rows from one skill-service query each time it is called.
		for (int i = 0; i < 3; i++) {
			sumParent.transform.GetChild(i).localPosition = extraParent.transform.localPosition+new Vector3(0, -i * lableDistance,0);
			sumParent.transform.GetChild(i).gameObject.SetActive(true);
			//------设置积分数据---
			//--加分，加钱，加经验
			SetJiesuanData(sumParent);
		}

		//===================设置道具数据
		GameObject toolparent = scoreMultipleDetailController.transform.GetChild(3).GetChild(2).gameObject;
		// The tool block goes 169 below the totals block; both share the same parent, so their
		// local positions compare directly.
		toolparent.transform.localPosition = sumParent.transform.localPosition +new Vector3(0,-169,0);
		GameObject defaultToolLable = toolparent.transform.GetChild(0).gameObject;
		// Six fixed tool rows, 71 apart from the first; SetToolData relies on this order of
		// children 0 to 5.
		for (int i = 0; i < 6; i++) {
			toolparent.transform.GetChild(i).localPosition = defaultToolLable.transform.localPosition+new Vector3(0, -i * lableDistance,0);
			toolparent.transform.GetChild(i).gameObject.SetActive(true);
		}
		SetToolData (toolparent);
		//======================技能数据
		GameObject skillparent = scoreMultipleDetailController.transform.GetChild (3).GetChild (3).gameObject;
		// The skill block sits 275 below the tool block.
		skillparent.transform.localPosition = toolparent.transform.localPosition + new Vector3 (0, -275, 0);
		//获取技能列表
		GameObject defaultSkillLabel = skillparent.transform.GetChild (0).gameObject;
		// Passive skills to list; an empty list hides the whole block.
		List<UIScoreDetailLeftSkill> skillDetail = ServiceFactory.SharedFactory.GetSkillService ().GetLeftSkillDetail ();
		//---- 创建技能lable列表，加载资源
		if (skillDetail.Count != 0) {
			skillparent.gameObject.SetActive (true);
			//删除之前的lable
			for (int i = 0; i < skillparent.transform.childCount; i++) {
				if (i > 1) {
					GameObject.Destroy (skillparent.transform.GetChild (i).gameObject);
				}
			}
			//===================为每个技能创建lable
			for (int i = 0; i < skillDetail.Count; i++) {
				GameObject skillLabel;
				skillLabel = Instantiate (defaultSkillLabel) as GameObject;
				skillLabel.transform.parent = skillparent.transform;
				skillLabel.transform.localScale = Vector3.one;
				// Skill row i sits i*71 below the template, so the first new row shares the
				// template's position.
				skillLabel.transform.localPosition = defaultSkillLabel.transform.localPosition+new Vector3(0, -i * lableDistance, 0);
				skillLabel.SetActive(true);
				UILabel skillLabelText = skillLabel.transform.GetChild (0).GetComponent<UILabel>();
				//---- get skill title color
				Color skillColor = GetColor (skillDetail [i].typeFrom, skillDetail [i].ID);
				skillLabelText.color = skillColor;
				string middleDescription = " 来自 ";
				string skillFromDescription = "(" + middleDescription + GetSkillFromName (skillDetail [i].typeFrom, skillDetail [i].ID) + ")";
				skillLabelText.text = skillDetail [i].description + skillFromDescription;
			}
		} else {
			skillparent.gameObject.SetActive(false);
		}
	}
	//===========获取被动技能来源的文字---名字
	private string GetSkillFromName(int type, int id)
	{
		// Maps a source type to a display name: 1 tail, 2 pet, 3 player entry from the JSON table,
		// 4 a fixed label; any other type returns an empty string.
		string skillFrom = string.Empty;
		if (type == 1) {
			skillFrom = tailService.GetTail (id).name;
		} else if (type == 2) {
			skillFrom = ServiceFactory.SharedFactory.GetPetDataService ().GetPet (id).name;
		} else if (type == 3) {
			JsonData players = PlayerDataProvider.getPlayers ();
			JsonData player = players [id];
			skillFrom = player ["name"].ToString ();
		} else if (type == 4) {
			skillFrom = "神秘盒子";
		}
		return skillFrom;
	}
	//--获取奖章的颜色-----
	private Color GetBadageColor (int badageLevel)
	{
		// Badge color by level: 0 is white, 1 to 6 each have a fixed RGB color, and any other
		// level falls back to the same color as 6.
		Color defaultColor = Color.white;
		if (badageLevel == 0) {
			//黑钻石
			defaultColor = Color.white;
		} else if (badageLevel == 1) {
			defaultColor = new Color (244 / 255.0f, 225 / 255.0f, 165 / 255.0f);
		} else if (badageLevel == 2) {
			defaultColor = new Color (194 / 255.0f, 134 / 255.0f, 86 / 255.0f);
		} else if (badageLevel == 3) {
			defaultColor = new Color (209 / 255.0f, 209 / 255.0f, 209 / 255.0f);
		} else if (badageLevel == 4) {
			defaultColor = new Color (255 / 255.0f, 242 / 255.0f, 41 / 255.0f);
		} else if (badageLevel == 5) {
			defaultColor = new Color (103 / 255.0f, 242 / 255.0f, 237 / 255.0f);
		} else if (badageLevel == 6) {
			defaultColor = new Color (201 / 255.0f, 161 / 255.0f, 255 / 255.0f);
		} else {
			defaultColor = new Color (201 / 255.0f, 161 / 255.0f, 255 / 255.0f);
		}
		return defaultColor;
	}

	//----结算-----
	private void SetJiesuanData(GameObject extraParent)
	{
		// Each of the three totals rows keeps its value label at child 2: row 0 score, row 1
		// money, row 2 experience.
		UILabel extraScoreText = extraParent.transform.GetChild (0).GetChild (2).GetComponent<UILabel>();
		UILabel extraMoneyText = extraParent.transform.GetChild (1).GetChild (2).GetComponent<UILabel>();
		UILabel extraExpText = extraParent.transform.GetChild (2).GetChild (2).GetComponent<UILabel>();
		// One query gives the three extras together with the source and rank used to color each
		// one.
		UIScoreDetailJieSuanExtra extrDetail = ServiceFactory.SharedFactory.GetSkillService().GetPostGameSkillDetail();
		//---- 得分
		if (extrDetail.scoreExtra != 0) {
			// scoreformId is passed as CalculateColor's category, so 1 to 3 select the tail, pet
			// or card color rules.
			Color scoreColor = CalculateColor (extrDetail.scoreformId, extrDetail.scoreTopStart);
			extraScoreText.text = "+" + (extrDetail.scoreExtra * 100) + "%";
			extraScoreText.color = scoreColor;
		} else {
			extraScoreText.text = "--";
			extraScoreText.color = new Color (122 / 255.0f, 207 / 255.0f, 255 / 255.0f);
		}
		// --------金钱
		if (extrDetail.coinExtra != 0) {
			Color moneyColor = CalculateColor (extrDetail.coinformId, extrDetail.coinTopStart);
			extraMoneyText.text = "+" + (extrDetail.coinExtra * 100) + "%";
			extraMoneyText.color = moneyColor;
		} else {
			extraMoneyText.text = "--";
			extraMoneyText.color = new Color (122 / 255.0f, 207 / 255.0f, 255 / 255.0f);
		}
		// --------经验
		if (extrDetail.expExtra != 0) {
			Color expColor = CalculateColor (extrDetail.expformId, extrDetail.expTopStart);
			
			extraExpText.text = "+" + (extrDetail.expExtra * 100) + "%";
			extraExpText.color = expColor;
		} else {
			extraExpText.text = "--";
			extraExpText.color = new Color (122 / 255.0f, 207 / 255.0f, 255 / 255.0f);
		}
	}

	//---- 设置技能颜色rare
	private Color GetColor(int fromID, int characterId)
	{
		//---- 计算颜色
		Color titlecolor = Color.white;
		// Unlike CalculateColor, this looks up the rank from the source id itself (tail top level,
		// pet quality, or the player's topStar from JSON); the color tables match, and source 4 is
		// white.
		if (fromID == 1) {
			//拖拽
			int topstar = tailService.GetTail(characterId).topLevel;
			if (topstar == 20) {
				titlecolor = new Color(160/255.0f, 1, 68/255.0f);
			}else if(topstar == 25){
				titlecolor = new Color(190 / 255.0f, 96 / 255.0f, 1);
			}
		} else if (fromID == 2) {
			//宠物
			int topstar = ServiceFactory.SharedFactory.GetPetDataService().GetPet(characterId).quality;
			if (topstar == 1) {
				titlecolor = Color.white;
			} else if (topstar == 2) {
				titlecolor = new Color (160 / 255.0f, 1, 68 / 255.0f);
			} else if (topstar == 3) {
				titlecolor = new Color (36 / 255.0f, 170 / 255.0f, 1);
			} else if (topstar == 4) {
				titlecolor = new Color (190 / 255.0f, 96 / 255.0f, 1);
			}
		} else if (fromID == 3) {
			JsonData players = PlayerDataProvider.getPlayers ();
			// topStar is read as text and parsed, so a non-numeric value makes int.Parse throw.
			int topstar = int.Parse(players [characterId] ["topStar"].ToString());
			//名字
			if (topstar == 2) {
				titlecolor = Color.white;
			} else if (topstar == 3) {
				titlecolor = new Color(160/255.0f, 1, 68/255.0f);
			}else if(topstar == 4){
				titlecolor = new Color(36/255.0f, 170/255.0f, 1);
			}else if(topstar == 5){
				titlecolor = new Color(190 / 255.0f, 96 / 255.0f, 1);
			}
		} else if (fromID == 4) {//神秘盒子
			titlecolor = Color.white;
		}
		return titlecolor;
	}
	//cal color
	private Color CalculateColor(int fromID, int topstar)
	{
		//---- 计算颜色
		Color titlecolor = Color.white;
		// Category 1 colors top levels 20 and 25, category 2 qualities 1 to 4, and category 3
		// stars 2 to 5; any other category or rank stays white. For example, category 2 with
		// quality 3 gives RGB 36,170,255.
		if (fromID == 1) {
			//拖拽
			if (topstar == 20) {
				titlecolor = new Color(160/255.0f, 1, 68/255.0f);
			}else if(topstar == 25){
				titlecolor = new Color(190 / 255.0f, 96 / 255.0f, 1);
			}
		} else if (fromID == 2) {
			//宠物
			if (topstar == 1) {
				titlecolor = Color.white;
			} else if (topstar == 2) {
				titlecolor = new Color (160 / 255.0f, 1, 68 / 255.0f);
			} else if (topstar == 3) {
				titlecolor = new Color (36 / 255.0f, 170 / 255.0f, 1);
			} else if (topstar == 4) {
				titlecolor = new Color (190 / 255.0f, 96 / 255.0f, 1);
			}
		} else if (fromID == 3) {
			//名字
			if (topstar == 2) {
				titlecolor = Color.white;
			} else if (topstar == 3) {
				titlecolor = new Color(160/255.0f, 1, 68/255.0f);
			}else if(topstar == 4){
				titlecolor = new Color(36/255.0f, 170/255.0f, 1);
			}else if(topstar == 5){
				titlecolor = new Color(190 / 255.0f, 96 / 255.0f, 1);
			}
		}
		return titlecolor;
	}
	//去掉小数
	public void SetLableFolatToInt(UILabel lable , float added)
	{
		// A whole number drops the decimal part: 5.0 becomes 5s, while 5.5 stays 5.5s.
		if (added == (int)added) {
			lable.text = (int)added+"s";
		} else {
			lable.text = added+"s";
		}
	}
	//====设置道具数值
	private void SetToolData(GameObject toolparent)
	{
		//护盾
		float defaultShield = ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.SHIELD);
		// Each tool row holds the base value at child 1 and the skill bonus at child 2; the base
		// is read without skill effects.
		SetLableFolatToInt(toolparent.transform.GetChild(0).GetChild(1).GetComponent<UILabel>(), defaultShield);
		UILabel shieldTime = toolparent.transform.GetChild(0).GetChild(2).GetComponent<UILabel>();
		// A zero permanent bonus shows -- in light blue; otherwise the bonus gets a + prefix, e.g.
		// 2.5 gives +2.5s, and is colored through GetColor by the skill that grants it.
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.SHIELD) == 0) {
			shieldTime.text = "--";
			shieldTime.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			float val = ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.SHIELD);
			SetLableFolatToInt(shieldTime, val);
			// SetLableFolatToInt writes the text first, so the + is prepended afterwards.
			shieldTime.text = "+"+ shieldTime.text;
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.SHIELD);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			shieldTime.color = titlecolor;
		}
		//--------------磁铁
		float defaultManget = ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.MAGNET);
		// The magnet, enlarge and double-coin rows repeat the shield pattern on rows 1 to 3.
		SetLableFolatToInt(toolparent.transform.GetChild(1).GetChild(1).GetComponent<UILabel>(), defaultManget);
		UILabel magnetTime = toolparent.transform.GetChild(1).GetChild(2).GetComponent<UILabel>();
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.MAGNET) == 0) {
			magnetTime.text = "--";
			magnetTime.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			float val = ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.MAGNET);
			SetLableFolatToInt(magnetTime, val);
			magnetTime.text = "+"+ magnetTime.text;
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.MAGNET);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			magnetTime.color = titlecolor;
		}
		//--------大象
		float defaultElepant = ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.ENLARGE);
		SetLableFolatToInt(toolparent.transform.GetChild(2).GetChild(1).GetComponent<UILabel>(), defaultElepant);
		UILabel elepantTime = toolparent.transform.GetChild(2).GetChild(2).GetComponent<UILabel>();
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.ENLARGE) == 0) {
			elepantTime.text = "--";
			elepantTime.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			float val = ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.ENLARGE);
			SetLableFolatToInt(elepantTime, val);
			elepantTime.text = "+"+ elepantTime.text;
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.ENLARGE);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			elepantTime.color = titlecolor;
		}
		//------金币翻倍
		float defaultDoubleCoin = ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.DOULE_COIN);
		SetLableFolatToInt(toolparent.transform.GetChild(3).GetChild(1).GetComponent<UILabel>(), defaultDoubleCoin);
		UILabel coinTime = toolparent.transform.GetChild(3).GetChild(2).GetComponent<UILabel>();
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.DOULE_COIN) == 0) {
			coinTime.text = "--";
			coinTime.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			float val = ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.DOULE_COIN);
			SetLableFolatToInt(coinTime, val);
			coinTime.text = "+"+ coinTime.text;
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.DOULE_COIN);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			coinTime.color = titlecolor;
		}
		//------ 死亡冲刺
		int defaultDieRush = (int)ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.DIE_RUSH);
		toolparent.transform.GetChild(4).GetChild(1).GetComponent<UILabel>().text = defaultDieRush + "m";
		UILabel dieRlushDis = toolparent.transform.GetChild(4).GetChild(2).GetComponent<UILabel>();
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.DIE_RUSH) == 0) {
			dieRlushDis.text = "--";
			dieRlushDis.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			int val = (int)ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.DIE_RUSH);
			dieRlushDis.text = "+"+ val + "m";
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.DIE_RUSH);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			dieRlushDis.color = titlecolor;
		}
		//------ 得分提升
		int defaultCoinDirection = (int)ServiceFactory.SharedFactory.GetToolService().GetToolTimeWithoutSkill(TOOL_TYPE.SCORE_MULTIPLIER_UP);
		toolparent.transform.GetChild(5).GetChild(1).GetComponent<UILabel>().text = defaultCoinDirection + "%";
		UILabel coinMutilple = toolparent.transform.GetChild(5).GetChild(2).GetComponent<UILabel>();
		if (ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.SCORE_MULTIPLIER_UP) == 0) {
			coinMutilple.text = "--";
			coinMutilple.color = new Color(122/255.0f,207/255.0f, 1);
		} else {
			// The bonus is truncated too, so 7.8 shows +7%.
			int val = (int)ServiceFactory.SharedFactory.GetSkillService().GetPermanantSkillsUp(TOOL_TYPE.SCORE_MULTIPLIER_UP);
			coinMutilple.text = "+"+ val + "%";
			UIScoreDetailLeftSkill skilldetail = ServiceFactory.SharedFactory.GetSkillService().GetTollSkillDetail(TOOL_TYPE.SCORE_MULTIPLIER_UP);
			Color titlecolor = GetColor(skilldetail.typeFrom, skilldetail.ID);
			coinMutilple.color = titlecolor;
		}
	}
	#region 没用的代码
	//----刷新详情UI-------
	private void RefreshScoreDetail(){
		//------ 显示基础得分倍率
		scoreMultipleDetailController.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = UserInfoService.SharedUserInfoService.GetBaseScoreMultiplier(false).ToString("f1");
		//------设置各项得分数据
		int[] lineup = lineupService.GetLineUp();
		// Unlike RefreshScoreDetailUI, this path writes into fixed card slots that match lineup
		// indices instead of cloning rows, and it never reads event bonuses.
		JsonData players = PlayerDataProvider.getPlayers();
		//--- 设置人物得分倍率UI
		GameObject cardParent = scoreMultipleDetailController.transform.GetChild (3).GetChild (0).gameObject;
		int showLableNumbers = 0;
		for (int i = 0; i < lineup.Length; i++) {
			if (lineup[i] != -1) {
				showLableNumbers ++;
				// Slot i shows lineup index i; empty slots among the first three are hidden, while
				// empty slots from index 3 on are left as they were.
				cardParent.transform.GetChild (i).gameObject.SetActive (true);
				Card temp = cardService.GetCard(lineup[i]);
				//得分
				int id = temp.characterId;
				
				JsonData player = players[id];
				cardParent.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().text = player["name"].ToString();
				//得分倍率
				float multiVal =  ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(temp.topStar, temp.level, temp.characterId);
				cardParent.transform.GetChild(i).GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
				
			} else if(i<3) {
				cardParent.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		//-------- 设置额外的得分信息列表uii-----------
		//影藏所有
		GameObject extraParent = scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (0).gameObject;
		GameObject extraSavedilly = scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (1).gameObject;
		// With fewer than three cards, the extras block (parent of extraParent) moves to the world
		// position of card slot showLableNumbers, then 8 units right.
		if (showLableNumbers <3) {
			//设置该th为extra tianjia
			extraParent.transform.parent.position = cardParent.transform.GetChild(showLableNumbers).transform.position;
			extraParent.transform.parent.localPosition = extraParent.transform.parent.localPosition +new Vector3(8,0,0);
		}
		//------设置extrasii------
		UILabel extraInformation = scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (5).GetComponent<UILabel> ();
		GameObject noExtraPosotion = scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (6).gameObject;
		//---获取告诉多哥数据
		List<UIScroreAddData> addData = ServiceFactory.SharedFactory.GetSkillService ().GetPreGameScoreMultiplierDelta ();
		Pet temppet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		Tail temptail = tailService.GetUsedTail ();
		//-----设置宠物和拖拽
		Vector3 petPosition = new Vector3 (-8, -58, 0);
		Vector3 dragonPostion = new Vector3(-8,-94,0);
		Vector3 extraTextPostion = new Vector3(-8,-130,0);
		if (addData == null) {
			extraInformation.gameObject.SetActive(false);
		} else {
			string extraText = string.Empty;
			// Pre-game skill descriptions are joined one per line into the extra information
			// label, which is hidden when the list is null.
			foreach (UIScroreAddData data in addData) {	
				//这里的description已经从sever弄过来了，可以直接使用
				extraText += data.skill.skillDescription + "\n";
			}
			extraInformation.text = extraText;
		}

		// With neither pet nor tail, both rows hide and the text moves up to the first row
		// position; child 2 is shown only when there are also no deltas, and it is hidden whenever
		// a pet or tail exists.
		if (temppet == null && temptail == null) {
			extraParent.SetActive(false);
			extraSavedilly.SetActive(false);
			extraInformation.gameObject.transform.localPosition = petPosition;
			if (addData == null) {
				scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (2).gameObject.SetActive (true);
			}
		} else {
			scoreMultipleDetailController.transform.GetChild (3).GetChild (1).GetChild (2).gameObject.SetActive (false);
			if (temppet != null) {
				extraParent.SetActive(true);
				extraParent.transform.GetChild(0).GetComponent<UILabel>().text = temppet.name;
				//得分
				float multiVal =  ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(temppet.quality, temppet.level);

				extraParent.transform.GetChild(2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
			} else {
				extraParent.SetActive(false);
			}
			if (temptail != null) {
				extraSavedilly.SetActive (true);
				extraSavedilly.transform.GetChild (0).GetComponent<UILabel> ().text = temptail.name;
				UILabel multiLabel = extraSavedilly.transform.GetChild (2).GetComponent<UILabel> ();
				multiLabel.text = "x" + gameDataService.GetTailScoreMultiplyValue (temptail.topLevel, temptail.level).ToString("f1");
			} else {
				extraSavedilly.SetActive (false);
			}
			//------设置显示位置
			if (temppet == null && temptail != null || temppet != null && temptail == null) {
				extraInformation.gameObject.transform.localPosition = dragonPostion;
				extraParent.transform.localPosition = petPosition;
				extraSavedilly.transform.localPosition = petPosition;
			} else {
				extraInformation.gameObject.transform.localPosition = extraTextPostion;
				extraParent.transform.localPosition = petPosition;
				extraSavedilly.transform.localPosition = dragonPostion;
				
			}
		}
		//---设置没有额外显示的位置
		if (addData == null) {
			// The marker below the text sits 50 down with no deltas, otherwise 35 plus 15 per
			// delta, so 2 deltas give 65; the totals block then takes its world position.
			noExtraPosotion.transform.localPosition = extraInformation.transform.localPosition + new Vector3 (8, -25-25, 0);
		} else {
			noExtraPosotion.transform.localPosition = extraInformation.transform.localPosition + new Vector3 (8, -35-addData.Count*15, 0);
		}
		//------ 设置得分加成-----
		GameObject sumParent = scoreMultipleDetailController.transform.GetChild(3).GetChild(2).gameObject;
		sumParent.transform.position = noExtraPosotion.transform.position;
		//设置奖杯
		int tempBadgeLevel = badgeService.GetBadgeLevel ();
		// A badge level of 0 or less shows child 1 in place of the badge row; otherwise child 0
		// gets the badge name and its multiplier.
		if (tempBadgeLevel <= 0) {
			sumParent.transform.GetChild (0).gameObject.SetActive (false);
			sumParent.transform.GetChild (1).gameObject.SetActive (true);
		} else {
			sumParent.transform.GetChild (0).gameObject.SetActive (true);
			sumParent.transform.GetChild (1).gameObject.SetActive (false);
			sumParent.transform.GetChild (0).GetChild(0).GetComponent<UILabel>().text = badgeService.GetNextBadgeName(tempBadgeLevel);
			float multiVal = badgeService.GetBadgeScoreMultiple (tempBadgeLevel);
			sumParent.transform.GetChild (0).GetChild (2).GetComponent<UILabel>().text = "x"+multiVal.ToString("f1");
		}
	}



	#endregion

}
