/*
 * Drives the character card panel for the default card. It fills in level, experience bar, score
 * multiplier, name, colored frame, stars and 3D model from the card and game data services, and
 * animates an upgrade. Start registers for notifications and calls RefreshUpdateInformation, which
 * addresses every widget by fixed child index under child 0 and ends with RefreshStar.
 * OnRefreshUpgradePreview overlays the level and experience that the selected feed cards would
 * give, and OnHideUpgradePreview restores the real values. OnUpgradeProcessStart starts a timed
 * chain: StarUpdate fills the bar once per gained level, then RefreshInfoAndBag and ResetAll
 * restore scrolling and hide the effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using LitJson;


public class PlayerPageState : MonoBehaviour {
	
	
	/// <summary>
	/// Prefixes for the frame sprite names; RefreshUpdateInformation appends a color key and "se"
	/// to them.
	/// </summary>
	private static string dengjiSpriteName = "juese_biankuang_dengji_";
	private static string guangjiaoSpriteName = "juese_biankuang_guangjiao_"; 
	private static string hengSpriteName = "juese_biankuang_heng_";
	private static string youxiaSpriteName = "juese_biankuang_youxia_";


	/// <summary>
	/// The experience bar width runs from EXP_START_WIDTH at 0% to EXP_END_WIDTH at 100% over a
	/// 110-pixel span, so 25% gives (int)(18 + 0.25 * 110) = 45.
	/// </summary>
	const int EXP_START_WIDTH = 18;
	const int EXP_END_WIDTH = 128;
	/// <summary>
	/// Local x of the experience bar child, read once in Start.
	/// </summary>
	private float originalExpX;

	/// <summary>
	/// Set in OnEnable and cleared only when RefreshUpdateInformation finds the card at its level
	/// cap; guides 40 and 19 are started only while it is true.
	/// </summary>
	private bool isFristInPage;

	//存储相应的effect
	private GameObject starEffect;
	/// <summary>
	/// These hold the particles created by RefreshStarEffect and AddStarEffect; DestroyStarEffect
	/// removes starEffect.
	/// </summary>
	private GameObject addStarEffect;

	public PlayerPageState() { }

	/// <summary>
	/// Registers for these two notifications before Start runs, so they are observed as soon as the
	/// object wakes.
	/// </summary>
	void Awake() { 
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_ON_REFRESH_UPGRADE_PREVIEW);
	}
	// Use this for initialization
	void Start () {
		// Further registrations come first; after them the bar position is read and the panel is
		// filled.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_ON_UPGRADE_PROCESS_START);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);			
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_ON_HIDE_UPGRADE_PREVIEW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REFRESH_START_EFFECT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REFRESH_ADD_START_EFFECT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_DESTROY_START_EFFECT);
		// Child 5 under child 0 is the experience bar sprite that RefreshUpdateInformation and
		// StarUpdate resize.
		originalExpX = transform.GetChild(0).GetChild(5).transform.localPosition.x;
		RefreshUpdateInformation();
	}

	void OnEnable() {
		// Marks the next refresh as the first since the page was enabled, which allows the
		// first-in-page guide checks in RefreshUpdateInformation.
		isFristInPage = true;
	}

	// Update is called once per frame
	void Update () {
			
	}

	/// <summary>
	/// Restores the panel after a preview: the level label goes back to the real level in the
	/// normal blue, the preview bar is hidden, and the multiplier and percentage are recomputed
	/// from the card's actual level and exp.
	/// </summary>
	private void OnHideUpgradePreview() {

		//等级
		UILabel level = transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
		// This is the same blue as the [0072ca] markup used in label text further down (0x72 =
		// 114, 0xca = 202).
		level.color = new Color(0, 114.0f / 255, 202.0f / 255);
		level.text = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().level.ToString();

		//经验预览特效
		transform.GetChild(0).GetChild(11).gameObject.SetActive(false);

		Card c = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();

		int nextLevelExpToNextCardLevel = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(c.topStar, c.level);
		//更新倍数
        float multi = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(c.topStar, c.level, c.characterId);
		transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = multi.ToString("f1");

		int expPercetange = 0;
		// A non-positive requirement is shown as 100%. Otherwise the percentage is truncated, so
		// 450 exp of 600 gives 75.
		if (nextLevelExpToNextCardLevel <= 0) {
			expPercetange = 100;
		} else {
			expPercetange = (int)(c.exp * 1.0f / nextLevelExpToNextCardLevel * 100);
		}

		//经验值计算
		transform.GetChild(0).GetChild(4).GetComponent<UILabel>().text = expPercetange.ToString();
	}

	/// <summary>
	/// Shows what feeding the selected cards would do. The level label shows the preview level and
	/// turns orange when it rises, the multiplier is recomputed for that level, and the preview bar
	/// (child 11) and the percentage show the combined experience.
	/// </summary>
	private void OnRefreshUpgradePreview() {
		//显示经验预览特效
		transform.GetChild(0).GetChild(11).gameObject.SetActive(true);
		Card c = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		//currentLevelExpToNextCardLevel
		int nextLevelExpToNextCardLevel = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(c.topStar, c.level);

		// GeneralControler.selectCards holds the cards chosen to feed; both the preview level and
		// the added experience come from it.
		int previewLevel = ServiceFactory.SharedFactory.GetCardService().GetUpgradeLevelPreview(c.id, GeneralControler.selectCards);
		int previewExp = c.exp + ServiceFactory.SharedFactory.GetCardService().GetFeedCardsExpSum(GeneralControler.selectCards);
		//更新等级
		UILabel level = transform.GetChild(0).GetChild(0).GetComponent<UILabel>();

		Debug.Log("current lv " + c.level + "  " + previewLevel);
		// If the level would rise, the previewed experience is set to the current requirement, so
		// the bar and the percentage read full.
		if (previewLevel > c.level) {
			previewExp = nextLevelExpToNextCardLevel;
			level.color = new Color(253 / 255.0f, 102 / 255.0f, 0 / 255.0f);
		} else {
			level.color = new Color(0, 114.0f / 255, 202.0f / 255);
		}

		//更新倍数
        float multi = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(c.topStar, previewLevel, c.characterId);
		transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = multi.ToString("f1");


		//更新等级
		level.text = previewLevel.ToString();

		//更新经验
		float expPercetange = previewExp * 1.0f / nextLevelExpToNextCardLevel;

		//升级经验条
		if (GeneralControler.selectCards.Count > 0) {
			//显示经验条
			transform.GetChild(0).GetChild(11).gameObject.SetActive(true);
		} else {
			// The preview bar stays visible only while at least one card is selected, which
			// overrides the activation at the top of the method.
			transform.GetChild(0).GetChild(11).gameObject.SetActive(false);
		}

		// The preview ratio is not clamped here, only the percentage label below is. For example,
		// a ratio of 0.5 gives a width of 18 + 55 = 73.
		transform.GetChild(0).GetChild(11).GetComponent<UISprite>().width = (int)(EXP_START_WIDTH + expPercetange * 110);

		//经验值百分比计算
		float percentage = (previewExp * 1.0f / nextLevelExpToNextCardLevel * 100) > 100 ? 100 : (previewExp * 1.0f / nextLevelExpToNextCardLevel * 100);
		// The percentage is capped at 100 and then truncated: 900 of 600 reads 100, and 300 of 600
		// reads 50.
		transform.GetChild(0).GetChild(4).GetComponent<UILabel>().text = ((int)percentage).ToString();
	}

	/// <summary>
	/// Rebuilds the whole panel from the default card. Display star values are settled first, then
	/// the upgrade button and guides by level cap, then bar and labels, then name, frame and model.
	/// RefreshStar runs last with the frame color chosen here.
	/// </summary>
	public void RefreshUpdateInformation() {
		Debug.Log("action miaomiaomiaomiaomiao");
		IList<MarketToolData> marketDatas = MarketToolDataProvider.GetAllMarketToolData();
		Card c = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		int showTopStar = c.topStar;
		int showStar = c.star;

		// topStar values -100 and -99 are displayed as 3 and 4 stars with a full star count. The
		// card's level is overwritten with the cap returned for the raw topStar value, and this
		// assigns to the Card object the service returned.
		if (showTopStar == -100) {
			showTopStar = 3;
			showStar = 3;
			c.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.topStar);
		}

		if (showTopStar == -99) {
			showTopStar = 4;
			showStar = 4;
			c.level = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.topStar);
		}


		//选中的heroId,找出相关的数据信息
		JsonData hero = PlayerDataProvider.getPlayers();

		IGameDataService gameDataService = ServiceFactory.SharedFactory.GetGameDataService();



		//选中的卡片相关信息设置
		GameObject upGradeButton = transform.parent.FindChild("UpDatePlayerButton").gameObject;


		// These are the caps for the shown star count and for one star more; the second appears in
		// the label under child 24.
		int currentTopLevel = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(showStar);
		int nextTopLevel = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(showStar + 1);

		// Below the cap, only button child 0 shows, along with the next-level multiplier preview
		// (children 8 and 13). At the cap, button child 4 shows when star equals topStar;
		// otherwise child 1 and labels 24 and 25 show the raised cap.
		if (c.level < currentTopLevel) {
			upGradeButton.transform.GetChild(0).gameObject.SetActive(true);		
			upGradeButton.transform.GetChild(1).gameObject.SetActive(false);
			upGradeButton.transform.GetChild(4).gameObject.SetActive(false);		
			transform.GetChild(0).transform.GetChild(24).gameObject.SetActive(false);//突破文本
			transform.GetChild(0).transform.GetChild(25).gameObject.SetActive(false);//突破文本			
			transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(true);//经验倍数预览
			transform.GetChild(0).transform.GetChild(13).gameObject.SetActive(true);//进入到
	
			float nextMulti = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(c.topStar, c.level + 1, c.characterId);
			transform.GetChild(0).transform.GetChild(8).GetComponent<UILabel>().text = "[0072ca]分数加成 [-][fe660b]" + nextMulti.ToString("f1") + "[-]";                
			//加入一个引导，当玩家第一次升级成功的时候，会导致这个引导；所以现在判断条件是，当玩家卡片可以进入下一级。
			if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 
				&& !ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(36)
				&& isFristInPage 
				&& ServiceFactory.SharedFactory.GetCardService().CanGoToNextStage(c.id) 
				&& ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(40)) {
				// This is reached only when no guide is active (index -1), guide 36 is reported
				// not first, this is the first refresh since enabling, the card can go to the next
				// stage and guide 40 is still reported first. Starting a guide here always means
				// setting its index and posting UI_START_MOVE_FINGER.
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(40);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
			}

			// Guide 19 is flagged via SetIsFirstLigtGuide before the card scan, so the flag is set
			// whether or not the guide then starts.
			if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 && ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(19) && isFristInPage) {
				Debug.Log("<color=teal>in?????</color> ");
				ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(19);
				IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
				bool nofullStar = false;
				// nofullStar becomes true if any card has star equal to topStar; guide 19 starts
				// only when no card does.
				for (int i = 0; i < cards.Count; i++) {
					if (cards[i].star == cards[i].topStar) {
						nofullStar = true;
					}
				}
				if (!nofullStar) {
					ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(19);
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
				}
				
			}

			// Guide 41 needs only an idle guide index and its first flag. ActiveRecycle receives
			// "41" on every refresh below the cap.
			if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 
			    && ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(41)) {
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(41);
				ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(41);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
			}
			string[] tempArray = { "41" };
			ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(tempArray);
		} else {			
			upGradeButton.transform.GetChild(0).gameObject.SetActive(false);
			if (showStar == showTopStar) {
				upGradeButton.transform.GetChild(1).gameObject.SetActive(false);
				upGradeButton.transform.GetChild(4).gameObject.SetActive(true);				
				transform.GetChild(0).transform.GetChild(24).gameObject.SetActive(false);
				transform.GetChild(0).transform.GetChild(25).gameObject.SetActive(false);
			} else {
				upGradeButton.transform.GetChild(1).gameObject.SetActive(true);
				upGradeButton.transform.GetChild(4).gameObject.SetActive(false);
				transform.GetChild(0).transform.GetChild(24).gameObject.SetActive(true);
				transform.GetChild(0).transform.GetChild(25).gameObject.SetActive(true);
				transform.GetChild(0).transform.GetChild(24).GetComponent<UILabel>().text = "[0072ca]等级上限提升至[-][fe660b]" + nextTopLevel + "级[-]";
				//进入突破将引导刷新为罗亚带你升级的引导
				if (!ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(36)) {
					// When guide 36 is not reported first, guide 40 is flagged here. That flag
					// feeds the guide 40 check in the below-cap branch on a later refresh.
					ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(40);
				}
				// Guide 37 starts only when it is reported first and no guide is active; starting
				// it also flags guide 40.
				if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(37) 
				    && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1) {
					ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(37);
					ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(37);
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);	
					ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(40);
				}
				string[] tempArray = { "37" };
				ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(tempArray);
			}
			// Because the flag is cleared here, the first-in-page guides in the other branch run
			// only until the card has been shown at its cap.
			isFristInPage = false;
			print("进去突破");
			transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(false);//经验倍数预览
			transform.GetChild(0).transform.GetChild(13).gameObject.SetActive(false);//进入到
		}



		//等级
		transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = c.level.ToString();
		// The real level is written back in blue, which undoes any orange preview color left by
		// OnRefreshUpgradePreview.
		transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = new Color(0, 114.0f / 255, 202.0f / 255);
		transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = c.level.ToString();
		//当前卡片最高技能等级设置

		float currentMaxLevel = gameDataService.GetTopLevelForStar(showStar);
		// The cap is shown after a slash; it is held as a float and is compared with c.level
		// further down.
		transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text = "/" + currentMaxLevel.ToString();

		//获取分数倍数
		float multi = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(showTopStar, c.level, c.characterId);
		transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = multi.ToString("f1");

		//当前卡片每级经验相关设置
		//prrogess设置
		float expToNextLevel = gameDataService.GetExpForNextCardLevel(showTopStar, c.level);
		//设置经验百分比
		float percetage = (c.exp * 1.0f / expToNextLevel * 100);
		// The percentage is truncated for the label: 480 exp of 1200 gives 40.
		transform.GetChild(0).GetChild(4).GetComponent<UILabel>().text = ((int)percetage).ToString();

		// The width follows the same 18 + pct * 1.1 rule, so 40% gives (int)(18 + 44) = 62.
		transform.GetChild(0).GetChild(5).GetComponent<UISprite>().width = (int)(EXP_START_WIDTH + percetage / 100.0f * 110);
		transform.GetChild(0).GetChild(11).gameObject.SetActive(false);		
		// A bar that truncates to 0% is hidden entirely rather than drawn at the start width.
		if ((int)percetage == 0) {
			transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		} else {
			transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
		}
		// At the level cap, the bar is forced full and the label is set to 100 regardless of the
		// stored exp.
		if (c.level == currentMaxLevel) {
			transform.GetChild(0).GetChild(4).GetComponent<UILabel>().text = "100";
			transform.GetChild(0).GetChild(5).GetComponent<UISprite>().width = EXP_END_WIDTH;
			transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
		}


		//设置角色名
		string cardName = hero[c.characterId]["name"].ToString();
		transform.GetChild(0).GetChild(6).GetComponent<UILabel>().text = cardName;
		//更改边框颜色

		string frameColor = null;

		// The frame color key is chosen by the displayed topStar, from 2 to 5. Any other value
		// logs an error and leaves frameColor null, which string concatenation below treats as
		// empty.
		if (showTopStar == 2) {
			frameColor = "bai";
		} else if (showTopStar == 3) {
			frameColor = "lv";
		} else if (showTopStar == 4) {
			frameColor = "lan";
		} else if (showTopStar == 5) {
			frameColor = "zi";
		} else {
			Debug.Log("Card quality error");
		}
		// Frame children 0-3 get the guangjiao sprite, 4-7 the heng sprite, 8 the dengji sprite,
		// and 9 and 10 the "juesekuang_xin_" sprite.
		for (int i = 0; i < 4; i++) {
			transform.GetChild(0).GetChild(9).GetChild(i).GetComponent<UISprite>().spriteName = (guangjiaoSpriteName + frameColor + "se");
		}

		for (int j = 4; j < 8; j++) {
			transform.GetChild(0).GetChild(9).GetChild(j).GetComponent<UISprite>().spriteName = (hengSpriteName + frameColor + "se");
		}

		transform.GetChild(0).GetChild(9).GetChild(8).GetComponent<UISprite>().spriteName = (dengjiSpriteName + frameColor + "se");
		transform.GetChild(0).GetChild(9).GetChild(9).GetComponent<UISprite>().spriteName = "juesekuang_xin_" + frameColor;
		transform.GetChild(0).GetChild(9).GetChild(10).GetComponent<UISprite>().spriteName = "juesekuang_xin_" + frameColor;

		// For 4 and 5 stars, child 3 is replaced by the youxiaSpriteName sprite.
		if (showTopStar == 4 || showTopStar == 5) {
			transform.GetChild(0).GetChild(9).GetChild(3).GetComponent<UISprite>().spriteName = (youxiaSpriteName + frameColor + "se");
		}
		string characterAnimationName = hero[c.characterId]["3dmodel"].ToString();

		//先删除PlayerRenderer里所有的物体，之后再添加新的人物模型
		if (transform.GetChild(0).GetChild(10).childCount != 0) {
			Destroy(transform.GetChild(0).GetChild(10).GetChild(0).gameObject);
			transform.GetChild(0).GetChild(10).transform.DetachChildren();
		}
		// The wrapper is loaded from UI/Homepage under the model name. The character is then
		// loaded from the in-game prefab by id and placed under the wrapper's first child, with
		// position, rotation and scale reset.
		GameObject characterWraper = (GameObject)GameObject.Instantiate(Resources.Load("UI/Homepage/" + characterAnimationName));
		characterWraper.transform.parent = transform.GetChild(0).GetChild(10).transform;
		characterWraper.transform.localPosition = Vector3.zero;
		characterWraper.transform.localScale = Vector3.one;

		GameObject tempCharacter = (GameObject)GameObject.Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/character" + c.characterId));
		// Character children 0 and 2 are hidden, and a nested part of the character is moved to
		// layer 8.
		tempCharacter.transform.GetChild(0).gameObject.SetActive(false);
		tempCharacter.transform.GetChild(2).gameObject.SetActive(false);
		tempCharacter.transform.parent = characterWraper.transform.GetChild(0);
		tempCharacter.transform.localPosition = Vector3.zero;
		tempCharacter.transform.localEulerAngles = Vector3.zero;
		tempCharacter.transform.localScale = Vector3.one;
		tempCharacter.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;

		// This is posted only after the new model is in place.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);

		// Character ids 11 and 12 get fixed experience text instead of a skill description.
		if (c.characterId == 11) {	
			transform.GetChild(0).GetChild(17).GetComponent<UILabel>().text = "为角色提供40000经验值";
		} else if (c.characterId == 12) {
			transform.GetChild(0).GetChild(17).GetComponent<UILabel>().text = "为角色提供90000经验值";
		} else {		
			transform.GetChild(0).GetChild(17).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetSkillService().GetNowClicleCardSkillsDes(c.id);
		}

		// Children 18, 19 and 20 are hidden on every refresh.
		transform.GetChild(0).GetChild(18).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(19).gameObject.SetActive(false);//经验倍数预览
		transform.GetChild(0).GetChild(20).gameObject.SetActive(false);

		//设置星星数量
		RefreshStar(c.id, frameColor);
	}

	//处理卡片升级
	public void OnUpgradeProcessStart() {
		// Plays the sound and locks scrolling. Two HOTween tweens of name to its own value act
		// only as timers: one fires AnimationControl with zero duration, and the other fires
		// StarUpdate after 1.6 seconds. ResetAll unlocks scrolling at the end of the chain.
		UIAudioController.sharedUIAudio().cardUpgradeAudio.Play();
		transform.parent.GetChild(0).GetComponent<UIScrollView>().enabled =false; //禁止滑动
		HOTween.To(this, 0.0f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(AnimationControl));
		HOTween.To(this, 1.6f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(StarUpdate));
	}


	//动画播放完毕，更新升级后信息
	public void StarUpdate() {

		// Animates the bar from its pre-upgrade state to the new one over updateTime seconds,
		// splitting that time across passes in proportion to pixel distance. It reads
		// CardUpgrade.beforeExp, beforeLevel and laterExp, which must already hold this upgrade's
		// values.
		float updateTime = 1.6f;

		Card c = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();

		UILabel expSpriteText = transform.GetChild(0).GetChild(4).GetComponent<UILabel>();
		UISprite expSprite = transform.GetChild(0).GetChild(5).GetComponent<UISprite>();

		//获取之前的经验
		int expBeforeUpgrade = CardUpgrade.beforeExp;
		//之前的等级
		int beforeLevel = CardUpgrade.beforeLevel;
		int expAfterUpgrade = CardUpgrade.laterExp;


		Debug.Log("<color=teal>EXP:</color> " + expAfterUpgrade + "  now=" + c.exp);


		// size is the number of levels gained. At the star's cap, one is subtracted and the
		// requirement is taken for level - 1, so the last pass fills the previous level's bar.
		int size = c.level - beforeLevel;

		//最终等级到下一级要的exp，最终的exp状态
		int expBeforeToNextLevel = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(c.topStar, c.level);
		bool isStarUp = c.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.star);

		if (isStarUp) {
			expBeforeToNextLevel = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(c.topStar, c.level - 1);
			size -= 1;
		}

		// A laterExp of 0 is treated as a full bar.
		if (expAfterUpgrade == 0) {
			expAfterUpgrade = expBeforeToNextLevel;
		}

		if (expBeforeToNextLevel == 0) {
			Debug.LogError("Error");
		}

		// Passes are appended back to back; when the sequence completes, RefreshInfoAndBag runs.
		Sequence tween = new Sequence(new SequenceParms().OnComplete(RefreshInfoAndBag));
		int startWidth;
		int endWidth;
		float totaldistence = 0;
		// The experience effect is posted here, before the passes, and again from
		// PlayerUpgradeOver.
		ExplinghtControl();

		// The loop builds size + 1 passes; if size ends at -1, it adds none.
		for (int i = 0; i < size + 1; i++) {

			Debug.Log("升了几级=" + size + "  " + (size + 1) + "管条");
			// With no level gained, a single tween runs from the current width to the new ratio,
			// clamped to EXP_END_WIDTH and forced full at the cap.
			if (size == 0) {			
				startWidth = expSprite.width;
				endWidth = (int)((expAfterUpgrade * 1.0f / expBeforeToNextLevel) * 110 + 18);
				if (c.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.star)) {
					endWidth = EXP_END_WIDTH;
				}
				if (endWidth > EXP_END_WIDTH) {
					endWidth = EXP_END_WIDTH;
				}

				tween.Append(HOTween.To(expSprite, updateTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear)));
				Debug.Log(" Starwidth=" + startWidth + " endWitth=" + endWidth + " updateTime=" + updateTime);

			} else if (size == 1) {
				if (i == 0) {

					// Total distance is the rest of the current bar plus the new fraction. For
					// example, width 73 and ratio 0.5 give 55 + 55 = 110, so each pass takes 55 /
					// 110 * 1.6 = 0.8 s.
					totaldistence = EXP_END_WIDTH - expSprite.width + (int)(expAfterUpgrade * 1.0f / expBeforeToNextLevel * 1 * 110);
					Debug.Log("<color=teal>expPerportion:</color> " + expAfterUpgrade * 1.0f / expBeforeToNextLevel * 1 + "   expToNext" + expBeforeToNextLevel + " exp=" + expAfterUpgrade);
					startWidth = expSprite.width;
					endWidth = EXP_END_WIDTH;
					if (endWidth > EXP_END_WIDTH) {
						endWidth = EXP_END_WIDTH;
					}
					float stepTime = (endWidth - startWidth) / totaldistence * updateTime;
					tween.Append(HOTween.To(expSprite, stepTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear).OnComplete(PlayerUpgradeFirst)));
					// Zero-duration tweens snap the bar back to EXP_START_WIDTH, show beforeLevel
					// + 1 on the label and fire PlayerUpgradeThen.
					tween.Append(HOTween.To(expSprite, 0.0f, new TweenParms().Prop("width", EXP_START_WIDTH).Ease(EaseType.Linear).OnComplete(RefreshUpgradingLevel, beforeLevel + (i + 1))));

					tween.Append(HOTween.To(expSprite, 0.0f, new TweenParms().Prop("width", EXP_START_WIDTH).Ease(EaseType.Linear).OnComplete(PlayerUpgradeThen)));

					Debug.Log("name= " + expSprite.name + " width=" + startWidth + " endWitth=" + endWidth + " updateTime=" + stepTime + " proportion=" + (endWidth - startWidth) / totaldistence + " endWidth=" + endWidth + " staWidth=" + startWidth + " totaldistence" + totaldistence);
				} else {
					startWidth = EXP_START_WIDTH;					
					// This final pass uses the card's current exp rather than laterExp.
					endWidth = (int)((c.exp * 1.0f / expBeforeToNextLevel) * 110 + 18);
					if (c.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.star)) {
						endWidth = EXP_END_WIDTH;
					}
					if (endWidth > EXP_END_WIDTH) {
						endWidth = EXP_END_WIDTH;
					}
					float stepTime = (endWidth - startWidth) / totaldistence * updateTime;
					tween.Append(HOTween.To(expSprite, stepTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear).OnComplete(PlayerUpgradeFinally)));
					tween.Append(HOTween.To(this, 0.0f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(PlayerUpgradeOver)));
					Debug.Log("第二次name= " + expSprite.name + " width=" + startWidth + " endWitth=" + endWidth + " updateTime=" + stepTime + " proportion=" + (endWidth - startWidth) / totaldistence + " endWidth=" + endWidth + " staWidth=" + startWidth + " totaldistence" + totaldistence);
				}
			} else if (size > 1) {
				
				if (i == 0) {

					// Distance is the rest of the current bar, plus 110 for each full middle
					// level, plus the final fraction. With size 3, width 73 and ratio 0.5 this
					// gives 55 + 220 + 55 = 330, so the passes take 0.27, 0.53, 0.53 and 0.27 s,
					// summing to 1.6 s.
					totaldistence = EXP_END_WIDTH - expSprite.width + (int)(expAfterUpgrade * 1.0f / expBeforeToNextLevel * 110) + 110 * (size - 1);
					Debug.Log("<color=teal>expPerportion:</color> " + expAfterUpgrade * 1.0f / expBeforeToNextLevel * 1 + "   expToNext" + expBeforeToNextLevel + " exp=" + expAfterUpgrade);
					expSprite = transform.GetChild(0).GetChild(5).GetComponent<UISprite>();
					startWidth = expSprite.width;
					endWidth = EXP_END_WIDTH;
					if (endWidth > EXP_END_WIDTH) {
						endWidth = EXP_END_WIDTH;
					}
					float stepTime = (endWidth - startWidth) / totaldistence * updateTime;
					tween.Append(HOTween.To(expSprite, stepTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear).OnComplete(PlayerUpgradeFirst)));
					tween.Append(HOTween.To(expSprite, 0.0f, new TweenParms().Prop("width", EXP_START_WIDTH).Ease(EaseType.Linear).OnComplete(RefreshUpgradingLevel, beforeLevel + (i + 1))));
					Debug.Log("第一次name= " + expSprite.name + " width=" + startWidth + " endWitth=" + endWidth + " updateTime=" + stepTime + " proportion=" + (endWidth - startWidth) / totaldistence + " endWidth=" + endWidth + " staWidth=" + startWidth + " totaldistence" + totaldistence);

				} else if (i > 0 && i < size) {
					// Each middle pass runs a full bar and resets it, labelling beforeLevel + i +
					// 1. With beforeLevel 5 and size 3, the label reads 6, 7 and 8 after the first
					// three passes.
					startWidth = EXP_START_WIDTH;
					endWidth = EXP_END_WIDTH;
					if (endWidth > EXP_END_WIDTH) {
						endWidth = EXP_END_WIDTH;
					}
					float stepTime = (endWidth - startWidth) / totaldistence * updateTime;
					tween.Append(HOTween.To(expSprite, stepTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear).OnComplete(PlayerUpgradeThen)));
					tween.Append(HOTween.To(expSprite, 0.0f, new TweenParms().Prop("width", EXP_START_WIDTH).Ease(EaseType.Linear).OnComplete(RefreshUpgradingLevel, beforeLevel + (i + 1))));
					Debug.Log("第二次name =" + expSprite.name + " width=" + startWidth + " endWitth=" + endWidth + " updateTime=" + stepTime + " proportion=" + (endWidth - startWidth) / totaldistence + " endWidth=" + endWidth + " staWidth=" + startWidth + " totaldistence" + totaldistence);
				} else if (i == size) {
					// The last pass fills to the new ratio, clamped like the single pass, then
					// fires PlayerUpgradeFinally and PlayerUpgradeOver.
					startWidth = EXP_START_WIDTH;					
					endWidth = (int)((expAfterUpgrade * 1.0f / expBeforeToNextLevel) * 110 + 18);
					if (c.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(c.star)) {
						endWidth = EXP_END_WIDTH;
					}
					if (endWidth > EXP_END_WIDTH) {
						endWidth = EXP_END_WIDTH;
					}
					float stepTime = (endWidth - startWidth) / totaldistence * updateTime;
					tween.Append(HOTween.To(expSprite, stepTime, new TweenParms().Prop("width", endWidth).Ease(EaseType.Linear).OnComplete(PlayerUpgradeFinally)));
					tween.Append(HOTween.To(this, 0.0f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(PlayerUpgradeOver)));
					Debug.Log("第三次name= " + expSprite.name + " width=" + startWidth + " endWitth=" + endWidth + " updateTime=" + stepTime + " proportion=" + (endWidth - startWidth) / totaldistence + " endWidth=" + endWidth + " staWidth=" + startWidth + " totaldistence" + totaldistence);
				}
			}
		}
		// The bar is activated here because RefreshUpdateInformation hides it at 0%.
		transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
		tween.Play();
	}

	//更新等级界面的星级
	private void RefreshStar(int cardId, string frameColor) {
		// Rebuilds the star row. Old stars are destroyed and detached, then topStar stars (at most
		// 5) are instantiated and centred, and those beyond star get the shadow sprite in the
		// frame color.
		float space = 0;
		float starSize = 24;
		Transform star = transform.GetChild(0).GetChild(7);
		if (star.childCount > 0) {
			for (int i = 0; i < star.childCount; i++) {
				GameObject children = star.GetChild(i).gameObject;
				Destroy(children);
			}

			star.DetachChildren();
		}		
		Card c = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
		int showTopStar = c.topStar;
		int showStar = c.star;
		// These use the same display mapping as RefreshUpdateInformation for -100 and -99.
		if (showTopStar == -100) {
			showTopStar = 3;
			showStar = 3;
		}

		if (showTopStar == -99) {
			showTopStar = 4;
			showStar = 4;
		}
		//最高显示五星
		if(showTopStar > 5){
			showTopStar = 5;
		}

		GameObject[] stars = new GameObject[showTopStar];

		// The stars are centred. With space 0 and 5 stars, starParentX is -60 and x works out to
		// 24 * (i + 1) - 72, giving -48, -24, 0, 24 and 48.
		float starParentX = (-1) * (showTopStar * starSize + (showTopStar - 1) * space) / 2;

		for (int i = 0; i < showTopStar; i++) {
			stars[i] = (GameObject)GameObject.Instantiate(Resources.Load("UI/Player/star_Player"));
			stars[i].name = "star" + i;

			float currentAteerstarX = starSize / 2 * (i + 1) + (space) * i / 2;
			float subsubstarX = starParentX + currentAteerstarX - starSize / 2;
			stars[i].transform.parent = star;
			stars[i].transform.localPosition = new Vector3(currentAteerstarX + subsubstarX, 0, 0);
			stars[i].transform.localScale = Vector3.one;
		}

		// Indices from star up to topStar - 1 are shadowed; for example, 3 stars of 5 shadows
		// indices 3 and 4.
		if (showStar != showTopStar) {
			for (int k = showStar; k < showTopStar; k++) {
				stars[k].transform.GetComponent<UISprite>().spriteName = "team_star_shadow_" + frameColor + "se";
			}
		}
	}

	/// <summary>
	/// Places a particle at z -800 under the star at index star, which is the first shadowed one.
	/// RefreshStar must have built at least star + 1 children.
	/// </summary>
	private void RefreshStarEffect() {
		float space = 0;
		float starSize = 24;
		Transform star = transform.GetChild(0).GetChild(7);
		Card c = ServiceFactory.SharedFactory.GetCardService().GetCard(ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id);
		int showTopStar = c.topStar;
		int showStar = c.star;

		starEffect = (GameObject)GameObject.Instantiate(Resources.Load("particles/tuposhengxingtishi"));
		starEffect.transform.parent = star.transform.GetChild(showStar);
		starEffect.transform.localPosition = new Vector3(0, 0, -800);
		starEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Removes the particle stored by RefreshStarEffect.
	/// </summary>
	private void DestroyStarEffect() {
		Destroy(starEffect);
	}

	/// <summary>
	/// Like RefreshStarEffect with a different particle. It also puts a second particle on the
	/// frame (child 9), which is destroyed after 3 seconds.
	/// </summary>
	private void AddStarEffect() {
		float space = 0;
		float starSize = 24;
		Transform star = transform.GetChild(0).GetChild(7);



		Card c = ServiceFactory.SharedFactory.GetCardService().GetCard(ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id);
		int showTopStar = c.topStar;
		int showStar = c.star;
		addStarEffect = (GameObject)GameObject.Instantiate(Resources.Load("particles/jingjie_shengxing"));
		addStarEffect.transform.parent = star.transform.GetChild(showStar);
		addStarEffect.transform.localPosition = new Vector3(0, 0, -800);
		addStarEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


		GameObject particle = (GameObject.Instantiate(Resources.Load("particles/tupo"))) as GameObject;
		particle.transform.parent = transform.GetChild(0).GetChild(9);
		particle.transform.localPosition = new Vector3(0, -80, -800);
		particle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Destroy(particle, 3);


	}

	//升级过程中升级级数更新
	private void RefreshUpgradingLevel(TweenEvent currentLevel) {
		// This is the completion callback of the zero-time reset tweens; parms[0] is the level
		// value passed to OnComplete in StarUpdate.
		if (currentLevel.parms != null) {
			transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = (currentLevel.parms[0]).ToString();

		}
	}

	//首次升级
	private void PlayerUpgradeFirst() {

		// This and the next callbacks only post the notification for their pass stage.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST);
	}

	//首次升级完成
	private void PlayerUpgradeThen() {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN);
	}

	//中间升级完成
	private void PlayerUpgradeFinally() {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY);
	}

	//最后升级完成
	private void PlayerUpgradeOver() {
		// The final pass posts the experience effect again, then posts the score effect after 0.7
		// seconds.
		ExplinghtControl();
		HOTween.To(this, 0.7f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(ScoreLight));
	}

	private void ScoreLight() {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE);
	}

	//添加经验灯光
	private void ExplinghtControl() {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_EXP);
	}

	//播放动画
	private void AnimationControl() {
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION);
	}

	/// <summary>
	/// Runs when the sequence completes: the happy notification follows after 0.5 seconds, and
	/// ResetAll after 2 seconds.
	/// </summary>
	private void RefreshInfoAndBag() {
		StartCoroutine(DelayPlayHappy());
		HOTween.To(this, 2.0f, new TweenParms().Prop("name", name).Ease(EaseType.Linear).OnComplete(ResetAll));
	}

	//升级回到正常状态
	private void ResetAll() {
		//UIScrollView可以滑动
		transform.parent.GetChild(0).GetComponent<UIScrollView>().enabled = true;

		// Scrolling, locked in OnUpgradeProcessStart, is re-enabled above. Then a hide
		// notification is posted for each upgrade effect.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION_HIDE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE_HIDE);
	}

	IEnumerator DelayPlayHappy() {
		yield return new WaitForSeconds(0.5f);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_HAPPY);
	}
}
