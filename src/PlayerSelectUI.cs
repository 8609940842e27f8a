/*
 * Draws the three lineup slots of the team panel, using the first three children of this object as
 * head buttons. It subscribes to the team-panel refresh notification in Awake. RefreshTeamPanel
 * first rebuilds each slot's 3D model, then redraws each head button as locked, empty or filled,
 * may post a score refresh, and recomputes the skill list. Select and SelectFromIndex toggle a
 * list index in or out of the lineup and then refresh. Everything here depends on a fixed child
 * order under each head button, in which child indices 0–8 each have a set role.
 */
using UnityEngine;
public class PlayerSelectUI : MonoBehaviour {
    /// <summary>
    /// Sprite-name prefixes. The frame and star-shadow sprite names are built by appending the
    /// quality suffix chosen in setHeadImage.
    /// </summary>
    private static string TEAM_KUANG = "team_kuang_";
    private static string TEAM_STAR_SHADOW = "team_star_shadow_";
	private ICardService cardService;
	private ILineUpService lineUpService;
    private GameObject[] headButtons;
    private GameObject[] cardstar;
    private LitJson.JsonData playerData;
    /// <summary>
    /// Gap between stars. It is not assigned in this class, so it keeps its default of 0.
    /// </summary>
    private float starImgInterval;
    private float starImgW = 18f;
    /// <summary>
    /// Requires at least three children, or GetChild throws. Subscribing in Awake means refresh
    /// notifications can arrive even before Start runs.
    /// </summary>
    void Awake()
    {
		cardstar = new GameObject[5];
		headButtons = new GameObject[3];
		headButtons[0] = transform.GetChild(0).gameObject;
		headButtons[1] = transform.GetChild(1).gameObject;
		headButtons[2] = transform.GetChild(2).gameObject;
		lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
		cardService = ServiceFactory.SharedFactory.GetCardService();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
    }
    
    void Start () {
   		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_ADJUST_SCREEN);
	}
    
    /// <summary>
    /// Models are rebuilt before the head images, and slots are drawn in order 0, 1, 2 from the
    /// current lineup.
    /// </summary>
    public void RefreshTeamPanel()
    {
		RefreshPlayerMod();
        for (int i = 0; i < 3; i++)
        {
            setHeadImage(lineUpService.GetLineUp()[i], i);
        }
        // The home score refresh is posted only when the user-info service reports that the score
        // multiplier changed.
        if (ServiceFactory.SharedFactory.GetUserInfoService().GetScoreMultiplierIsChange()) {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH);
        }
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="cardId">战队列表中 某 位置的 卡牌id</param>
    /// <param name="slot">战队列表中 某 位置</param>
    public void setHeadImage(int cardId, int slot)
    { 
        Card card = cardService.GetCard(cardId);
        UILabel playerName = headButtons[slot].transform.GetChild(1).GetComponent<UILabel>();
        //Maotex
        GameObject maoTex = headButtons[slot].transform.GetChild(8).gameObject;
        //choose
        GameObject choose = headButtons[slot].transform.GetChild(0).gameObject;
        //BG3
        GameObject BG3 = headButtons[slot].transform.GetChild(3).gameObject;
        GameObject imgAdd = BG3.transform.GetChild(0).gameObject;
        UILabel performangetext = BG3.transform.GetChild(1).GetComponent<UILabel>();
        //level
        GameObject level = headButtons[slot].transform.GetChild(4).gameObject;
        UILabel levelText = headButtons[slot].transform.GetChild(4).GetChild(0).GetComponent<UILabel>();
        //black top bar
        GameObject equipBar = headButtons[slot].transform.GetChild(6).gameObject;
        //star
        GameObject cardStarGo = headButtons[slot].transform.GetChild(2).gameObject;

        // Destroy takes effect at the end of the frame, so DetachChildren empties the transform
        // right away. This lets the star loop below index only the newly created stars.
        if (cardStarGo.transform.childCount != 0)
        {
            for (int i = 0; i < cardStarGo.transform.childCount; i++)
            {
                Destroy(cardStarGo.transform.GetChild(i).gameObject);
            }
            cardStarGo.transform.DetachChildren();
        }

        headButtons[slot].transform.GetChild(4).gameObject.SetActive(true);
		cardStarGo.SetActive(false);
		// Child 5 and the equipment bar are shown only for a non-empty slot. The locked branch
		// below does not change them.
		headButtons[slot].transform.GetChild(5).gameObject.SetActive(cardId == -1 ? false : true);
		equipBar.SetActive(cardId == -1 ? false : true);

		//激活状态
		bool isUnLock = ServiceFactory.SharedFactory.GetLineUpService().GetSlotStatusIsUnLock(slot);
		// A locked slot takes precedence over its contents. It shows the locked prompt even if a
		// card id is stored in the slot.
		if(!isUnLock)
		{
			BG3.SetActive(true);
			// The locked and empty cases use mirrored add-image children: locked shows child 1,
			// and empty shows child 0.
			imgAdd.transform.GetChild(1).gameObject.SetActive(true);
			imgAdd.transform.GetChild(0).gameObject.SetActive(false);
			performangetext.text = "请完成任务解锁";
			playerName.text = string.Empty;
			maoTex.SetActive(false);
			choose.SetActive(false);
			level.gameObject.SetActive(false);
			cardStarGo.SetActive(false);

		}

		else if (cardId == -1)
        {
            BG3.SetActive(true);
			imgAdd.transform.GetChild(0).gameObject.SetActive(true);
			imgAdd.transform.GetChild(1).gameObject.SetActive(false);
			performangetext.text = "请添加角色";
			playerName.text = string.Empty;
			maoTex.SetActive(false);
			choose.SetActive(false);
			level.gameObject.SetActive(false);
			cardStarGo.SetActive(false);

        }
        else
        {

			// The card's characterId indexes the player JSON, and the display name comes from its
			// "name" field.
			playerData = PlayerDataProvider.getPlayers()[card.characterId];
			BG3.SetActive(false);
			playerName.text = (string)playerData["name"];
			maoTex.SetActive(true);
			choose.SetActive(true);
			//set level
			bool isMaxLevel = ServiceFactory.SharedFactory.GetCardService().IsMaxLevelForCurrenStar(card.id);
			// Child 1 of the level group marks a card at the maximum level for its current star
			// count.
			if (isMaxLevel)
			{
				level.transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				level.transform.GetChild(1).gameObject.SetActive(false);
			}
			level.SetActive(true);
			levelText.text = "Lv." + card.level;  
            cardStarGo.SetActive(true);
            //set star
            int topStar = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId).topStar;
            int star = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId).star;
            //ceil
            if (topStar > 5) topStar = 5;
            if (star > 5) star = 5;
            string quality = null;
            // Only topStar values 2–5 map to a quality. Any other value logs an error and leaves
            // quality null, so the sprite name becomes just the prefix.
            if (topStar == 2)
            {
                quality = "baise";
            }
            else if (topStar == 3)
            {
                quality = "lvse";
            }
            else if (topStar == 4)
            {
                quality = "lanse";
            }
            else if (topStar == 5)
            {
                quality = "zise";
            }
            else
            {
                Debug.Log("Card quality error");
            }
            cardStarGo.transform.GetComponent<UISprite>().spriteName = PlayerSelectUI.TEAM_KUANG+ quality;
            // The star row is centred on x = 0. Example with topStar 4, starImgW 18 and interval
            // 0: rowfullw is 72, orginal is -36 + 9 = -27, and the stars sit at x = -27, -9, 9 and
            // 27, with y = 2.
            float rowfullw = topStar* starImgW + (topStar - 1) * starImgInterval;
            float orginal = -rowfullw / 2 + starImgW / 2;
            if(topStar > 0)
            {
                for (int j = 0; j < topStar; j++)
                {
                    // One HomeStar prefab is loaded and instantiated per star, and each is named
                    // by its index ("0", "1" and so on) under the star row.
                    GameObject cardStarInstance = Instantiate(Resources.Load("UI/Homepage/HomeStar")) as GameObject;
                    cardStarInstance.name = string.Empty + j;
                    cardStarInstance.transform.parent = cardStarGo.transform;
                    cardStarInstance.transform.localScale = Vector3.one;
                    cardStarInstance.transform.localPosition = new Vector3(orginal + j * (starImgW + starImgInterval), 2f, 0);
                    cardStarInstance.transform.GetComponent<UISprite>().spriteName = PlayerSelectUI.TEAM_STAR_SHADOW + quality;
                }

            }
            // The first star children switch to the filled sprite. For example, star 2 with
            // topStar 4 gives two filled stars followed by two shadow stars.
            for (int j = 0; j < star; j++)
            {
                cardStarGo.transform.GetChild(j).GetComponent<UISprite>().spriteName = "team_star";
            }
        }
    }

    /// <summary>
    /// 出战点宠物位置的回调方法
    /// </summary>
    public void Select()
    {
		// Toggles the entry at Globe.list_currentIndex, the page the sliding stage list is
		// currently showing, then redraws the panel.
		if(lineUpService.isInLineup(Globe.list_currentIndex))
		{
			lineUpService.RemoveFromLineup(Globe.list_currentIndex);
		} 
		else
		{
			lineUpService.AddToLineup(Globe.list_currentIndex);
		}
		RefreshTeamPanel();
    }   
    /// <summary>
    /// 获取要点击的卡牌在阵容中的index
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public int calculateCardIndex(int cardId)
    {
        // Returns the first slot 0–2 holding cardId, or -1 when no slot holds it.
        for (int i = 0; i < 3; i++)
        {
			if(lineUpService.GetLineUp()[i] == cardId)
            {
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// 滑动点击出战
    /// </summary>
    public void SelectFromIndex(int SelectIndex)
    {
		// Same toggle as Select, but for an explicit list index instead of the stage's current
		// page.
		if(lineUpService.isInLineup(SelectIndex))
		{
			lineUpService.RemoveFromLineup(SelectIndex);
		}
		else
		{
			lineUpService.AddToLineup(SelectIndex);
		}
		RefreshTeamPanel();
	}
    
    /// <summary>
    /// 保证至少有一个角色上场
    /// </summary>	
    public void MustHaveOne()
    {
		// Checks only slot 0. If it is empty, list entry 0 is added to the lineup, whatever the
		// other slots hold.
		if(lineUpService.GetLineUp()[0] == -1)
		{
			lineUpService.AddToLineup(0);
		}
    }
    /// <summary>
    /// 刷新角色
    /// </summary>
    public void RefreshPlayerMod()
    {
		// For each slot, clears the model holder (child 7) the same way setHeadImage clears stars.
		// A filled slot then gets a UI model named by the player's "3dmodel" field and an in-game
		// character prefab chosen by the player's id. The character has children 0 and 2 hidden,
		// is placed under the model's first child, and is named with the card id.
		GameObject player;
		GameObject guidePlayerFix;
		for(int i = 0; i<3;i++)
		{
			if(headButtons[i].transform.GetChild(7).childCount > 0)
			{
				for(int j = 0; j < headButtons[i].transform.GetChild(7).childCount; j++)
				{
					Destroy(headButtons[i].transform.GetChild(7).GetChild(j).gameObject);
				}
                headButtons[i].transform.GetChild(7).DetachChildren();
            }
			if(lineUpService.GetLineUp()[i] != -1)
			{
				Card tempCard = cardService.GetCard(lineUpService.GetLineUp()[i]);
				Debug.LogError("card.characterId............" + tempCard.characterId);
				playerData = PlayerDataProvider.getPlayers()[tempCard.characterId];
				player = (GameObject)Instantiate(Resources.Load("UI/Homepage/" + playerData["3dmodel"]));
				// transform.GetChild(i) is the same object as headButtons[i], as long as the child
				// order has not changed since Awake.
				player.transform.parent = transform.GetChild(i).transform.GetChild(7);
				player.transform.localPosition = Vector3.zero;
				player.transform.localScale = Vector3.one;

				guidePlayerFix = (GameObject)Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/character" + playerData["id"]));
				guidePlayerFix.transform.GetChild(0).gameObject.SetActive(false);
				guidePlayerFix.transform.GetChild(2).gameObject.SetActive(false);
				guidePlayerFix.transform.parent = player.transform.GetChild(0); //UIHomePageRole1
				guidePlayerFix.transform.localPosition = Vector3.zero;
				guidePlayerFix.transform.localEulerAngles = Vector3.zero;
				guidePlayerFix.transform.localScale = Vector3.one;
				guidePlayerFix.name = lineUpService.GetLineUp()[i].ToString();


				guidePlayerFix.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;//hide for Leader Line
			}
		}

		// Posted once after all three slots are processed, including when every slot is empty.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
    }

	/// <summary>
	/// Returns the two slot indices other than cardIdx; for example, 0 gives {1, 2}. An index
	/// outside 0–2 returns {0, 0}.
	/// </summary>
	public int[] ReturnOtherCardNumber(int cardIdx)
	{
		int[] newNumber = new int[2];
		if(cardIdx == 0)
		{
			newNumber[0] = 1;
			newNumber[1] = 2;
		}
		else if(cardIdx == 1)
		{
			newNumber[0] = 0;
			newNumber[1] = 2;
		}
		else if(cardIdx == 2)
		{
			newNumber[0] = 0;
			newNumber[1] = 1;
		}
		return newNumber;
	}
}
