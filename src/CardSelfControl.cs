/*
 * Drives the display and click behaviour of one card cell in a card bag grid. ClickThis reads the
 * card id from the GameObject name and, depending on GeneralControler.bagStatus, either makes the
 * card the default card, toggles it in GeneralControler.selectCards as upgrade material, or allows
 * a single evolution pick, then calls CardSelfRenewal to redraw. CardSelfRenewal writes fixed
 * child slots of the transform by index, so the prefab's child order is a hard dependency for
 * every method here. Start subscribes to mask, hook and frame notifications, and the small public
 * methods near the end set those same child slots. The frameColor field is scratch space
 * overwritten by both RefreshCardFrame and refreshStar.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CardSelfControl : MonoBehaviour
{
    /// <summary>
    /// UPGRADE_CHOSE_CANCEL shows this name as the empty hook box, and UPGRADE_CHOSE_OK appends
    /// "_xuanzhong" to it for the checked box.
    /// </summary>
    private static string hookSpriteName = "xiaofangkuang";//勾选框默认状态
    /// <summary>
    /// Prefix for the level badge sprite; RefreshCardFrame appends the colour code and then "se".
    /// </summary>
    private static string dengjiSpriteName = "tujian_biankuang_dengji_";
    private static string guangjiaoSpriteName = "tujian_biankuang_guangjiao_";
    private static string hengSpriteName = "tujian_biankuang_heng_";
    private static string youxiaSpriteName = "tujian_biankuang_youxia_";
    private static string xingjibanziSpriteName = "tujian_xin_";
    /// <summary>
    /// Prefix for the team flag sprite; the card's lineup index is appended, so index 0 gives
    /// "teamFlag_0".
    /// </summary>
    private static string duiwuSpriteName = "teamFlag_";

    private bool hook;

    /// <summary>
    /// Holds a colour code in two forms: RefreshCardFrame writes a short code such as "bai", while
    /// refreshStar writes a long one such as "baise". Each method sets it before use.
    /// </summary>
    private string frameColor;

    //觉醒前前的星星数量
    private int myCardStarNumber = -1;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        myCardStarNumber = -1;
        hook = false;
        // Subscribes this cell to broadcast card UI messages. "HideNotSelect" is registered by a
        // literal string rather than a NotificationConstant.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_MASK_CONTROL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_HIDE_SELECT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_HOOK_CONTROL);
        NotificationCenter.DefaultCenter.AddObserver(this, "HideNotSelect");
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_MASK_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_MASK_HIDE);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_HOOK_SHOW_CONFIRM);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_HOOK_SHOW_CANCEL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_HOOK_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_FRAME_NORMAL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_FRAME_UPDATE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CARD_FRAME_HIDE);
        
        

    }
    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Handles a tap on the cell. The card id is the GameObject name parsed as an int, so a
    /// non-numeric name throws. Unless a branch returns early, this always ends by posting
    /// UI_REFRESH_UPGRADE_PRICE, including when bagStatus matches none of the three modes.
    /// </summary>
    public void ClickThis()
    {
        // While child 13 is active, the cell ignores all clicks.
        if( transform.GetChild(13).gameObject.activeSelf)
        {
            return ;
        }
        int teamCount = ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
        int cardId = int.Parse(this.transform.name);
        // Normal mode: the clicked card becomes the default card and is highlighted, and the card
        // highlighted before it is redrawn without the highlight.
        if (GeneralControler.bagStatus == BagStatus.NORMAL)
        {
            // Passes the parameter "41" to the guide service before the selection is handled.
            string[] para = { "41" };
            ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(para);


            bool isInLineup = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(cardId);

            // Lineup members keep their team flag while they are highlighted.
            if (isInLineup == true)
            {
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, CardStatus.NORMAL_TEAM_SELECTED);
            }
            else
            {
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId,
                    CardStatus.NORMAL_SELECTED);
            }

            ServiceFactory.SharedFactory.GetCardService().SetDefaultCard(int.Parse(this.transform.name));
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
            // Nothing needs un-highlighting when the same card is clicked again or when no card
            // was selected yet (-1).
            if (GeneralControler.lastSelectCardID != cardId && GeneralControler.lastSelectCardID != -1)
            {
                bool isIn = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(GeneralControler.lastSelectCardID);
                // If the previous card still has a live cell in IdToGameObject, that cell is
                // redrawn directly. Otherwise the status is passed to
                // PlayerPageBag.SetCardHolderStatus for that id.
                if (PlayerPageBag.IdToGameObject.ContainsKey(GeneralControler.lastSelectCardID))
                {
                    GameObject go = PlayerPageBag.IdToGameObject[GeneralControler.lastSelectCardID];
                    if (isIn)
                        PlayerPageBag.IdToGameObject[GeneralControler.lastSelectCardID]
                            .GetComponent<CardSelfControl>()
                            .CardSelfRenewal(GeneralControler.lastSelectCardID, CardStatus.NORMAL_TEAM);
                    else
                        PlayerPageBag.IdToGameObject[GeneralControler.lastSelectCardID]
                            .GetComponent<CardSelfControl>()
                            .CardSelfRenewal(GeneralControler.lastSelectCardID, CardStatus.NORMAL);
                }
                else
                {
                    if (isIn)
                        PlayerPageBag.SetCardHolderStatus(GeneralControler.lastSelectCardID, CardStatus.NORMAL_TEAM);
                    else
                        PlayerPageBag.SetCardHolderStatus(GeneralControler.lastSelectCardID, CardStatus.NORMAL);
                }
            }
            // Remembered so that the next click on a different card can clear this highlight.
            GeneralControler.lastSelectCardID = cardId;
        }
        else if (GeneralControler.bagStatus == BagStatus.UPGRADE)
        {
            Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
            
            // Clicks on the current default card are ignored, so it can never be added to
            // selectCards.
            if(cardId  == ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id)
            {
                return ;
            }

            // A card that is already selected can always be deselected. A new card can be added
            // only if GetCardLineupIndex returns -1, which means it is not in the lineup.
            if (GeneralControler.selectCards.Contains(card))
            {
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, CardStatus.UPGRADE_CHOSE_CANCEL);
                GeneralControler.selectCards.Remove(card);
            }
            else
            {
                //不在队伍里才能点
                if( ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(card.id) !=-1)
                {
                    return ;
                }
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, CardStatus.UPGRADE_CHOSE_OK);
                GeneralControler.selectCards.Add(card);
            }
            // Posted only in upgrade mode, so the preview is recomputed after every toggle.
            NotificationCenter.DefaultCenter.PostNotification(this,
                NotificationConstant.UI_ON_REFRESH_UPGRADE_PREVIEW);
        }
        else if (GeneralControler.bagStatus == BagStatus.EVOLUTION)
        {
            Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
            if(card.id  ==  ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id)
            {
                return ;
            }

            int MaxInt=1;
            // With one card already chosen, clicks on any other card return here. For example, if
            // selectCards holds A, clicking B does nothing, while clicking A goes on to deselect
            // it.
            if(GeneralControler.selectCards.Count == MaxInt && !GeneralControler.selectCards.Contains(card))
            {
                return ;
            }

            //不在队伍里才能点
            if(ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex( card.id ) !=-1)
            {
                return ;
            }

            if (GeneralControler.selectCards.Contains(card))
            {
                Debug.Log("选择取消");
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, CardStatus.UPGRADE_CHOSE_CANCEL);
                // When the list holds MaxInt or fewer entries, the card is removed; the two
                // branches differ only in their log text.
                if(GeneralControler.selectCards.Count==MaxInt)
                {
                    GeneralControler.selectCards.Remove(card);
                    Debug.Log("满状态取消");
                }
                else if(GeneralControler.selectCards.Count<MaxInt)
                {
                    GeneralControler.selectCards.Remove(card);
                    Debug.Log("普通取消");
                }
            }
            else
            {
                Debug.Log("选择了进化的一张卡牌");
                // Guard against adding a card past the one-card limit.
                if(GeneralControler.selectCards.Count==MaxInt)
                {
                    return ;
                }
                this.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, CardStatus.UPGRADE_CHOSE_OK);

                GeneralControler.selectCards.Add(card);
                if (GeneralControler.selectCards.Count == MaxInt)
                {
                    Debug.Log("满状态取消");
                }

            }
        }
        NotificationCenter.DefaultCenter.PostNotification(this,
            NotificationConstant.UI_REFRESH_UPGRADE_PRICE);
    }
    /// <summary>
    /// Redraws the whole cell from a Card and a CardStatus. Children 0–3 (frame, portrait, star
    /// strip and level label) and child 11 are set the same way for every status. The switch then
    /// sets the mask (4), the hook (5), the team flag (7), child 10 (shown in the selected states)
    /// and child 12.
    /// </summary>
    public void CardSelfRenewal(Card card,CardStatus cardStatus)
    {
        // Player data indexed by characterId; its "image" field gives the portrait sprite name.
        JsonData jd = PlayerDataProvider.getPlayers();
        var trans = this.transform;
		int topStar = card.topStar;
		int star = card.star ;

        //化身角色是将星
        if(topStar==-100)
        {
            topStar=3;
            star =3;
            card.level=ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(topStar);
        }
        if(topStar ==-99)
        {
            topStar =4;
            star=4;
            card.level=ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(topStar);
        }

 
        //设置框框
        RefreshCardFrame(topStar, trans.GetChild(0).gameObject);
        //设置头像
        trans.GetChild(1).GetComponent<UISprite>().spriteName = jd[card.characterId]["image"].ToString();
        //设置星星框
        trans.GetChild(2).GetComponent<UISprite>().spriteName = "Star_"+topStar+"_"+star;
        trans.GetChild(2).GetComponent<UISprite>().MakePixelPerfect();
        // Set after MakePixelPerfect so that this fixed 1.25 scale is what remains. The z scale is
        // 0.
        trans.GetChild(2).localScale = new Vector3(1.25f,1.25f,0f);
        //设置等级
        trans.GetChild(3).GetComponent<UILabel>().text = card.level + "";
		// At max level for the current star count, child 11 is shown and the level text turns dark
		// brown with a pale yellow outline. Otherwise the text is white with a black outline.
		bool isMaxLevel = ServiceFactory.SharedFactory.GetCardService().IsMaxLevelForCurrenStar(card.id);
        if (isMaxLevel)
        {
            trans.GetChild(11).gameObject.SetActive(true);
            trans.GetChild(3).GetComponent<UILabel>().color = new Color(138.0f/255,86.0f/255,8.0f/255);
            trans.GetChild(3).GetComponent<UILabel>().effectColor = new Color(255.0f/255,1,181.0f/255);
        }
        else
        {
            //隐藏满级
            trans.GetChild(11).gameObject.SetActive(false);
            trans.GetChild(3).GetComponent<UILabel>().color = new Color(1, 1, 1);
            trans.GetChild(3).GetComponent<UILabel>().effectColor = new Color(0, 0, 0);
        }


        //其他的
        switch (cardStatus)
        {
            case CardStatus.NORMAL:
                //关闭蒙版
                this.transform.GetChild(4).gameObject.SetActive(false);
                // "None" clears the hook sprite, so no checkbox is shown.
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName =  "None";
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            case CardStatus.NORMAL_TEAM:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(true);
                // The flag sprite follows the card's lineup index, for example "teamFlag_2" for
                // index 2.
                this.transform.GetChild(7).GetComponent<UISprite>().spriteName = duiwuSpriteName +
                ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(card.id).ToString();

                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            case CardStatus.NORMAL_SELECTED:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(true);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            case CardStatus.NORMAL_TEAM_SELECTED:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(true);
                this.transform.GetChild(7).GetComponent<UISprite>().spriteName = duiwuSpriteName +
                ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(card.id).ToString();
                this.transform.GetChild(10).gameObject.SetActive(true);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            case CardStatus.UPGRADE_SELECTED:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(true);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            case CardStatus.UPGRADE_TEAM_SELECTED:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(true);
                this.transform.GetChild(7).GetComponent<UISprite>().spriteName = duiwuSpriteName +
                ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(card.id).ToString();
                this.transform.GetChild(10).gameObject.SetActive(true);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            // The only status that shows the mask and the team flag together and that turns on
            // child 12.
            case CardStatus.UPGRADE_TEAM:
                this.transform.GetChild(4).gameObject.SetActive(true);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
                this.transform.GetChild(7).gameObject.SetActive(true);
                this.transform.GetChild(7).GetComponent<UISprite>().spriteName = duiwuSpriteName +
                ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(card.id).ToString();
                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(true);
                break;
            case CardStatus.UPGRADE_CHOSE_OK:
                this.transform.GetChild(4).gameObject.SetActive(false);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = hookSpriteName + "_xuanzhong";
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            // Mask plus an empty hook box, used when a card is deselected in upgrade or evolution
            // mode.
            case CardStatus.UPGRADE_CHOSE_CANCEL:
                this.transform.GetChild(4).gameObject.SetActive(true);
                this.transform.GetChild(5).GetComponent<UISprite>().spriteName = hookSpriteName;
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
            // This case clears child 0's sprite rather than child 5's, so child 5 keeps whatever
            // it last showed.
            case CardStatus.UPGRADE_CHOSE_DISABEL:
                this.transform.GetChild(4).gameObject.SetActive(true);
                this.transform.GetChild(0).GetComponent<UISprite>().spriteName =  "None";
                this.transform.GetChild(7).gameObject.SetActive(false);
                this.transform.GetChild(10).gameObject.SetActive(false);
                this.transform.GetChild(12).gameObject.SetActive(false);
                break;
                
        }

        
    }
    /// <summary>
    /// Returns children 4, 5, 7, 10 and 12 to the NORMAL look and leaves frame, portrait, stars and
    /// level untouched.
    /// </summary>
    public void ReSetNotUsedPrefab()
    {
        this.transform.GetChild(4).gameObject.SetActive(false);
        this.transform.GetChild(5).GetComponent<UISprite>().spriteName =  "None";
        this.transform.GetChild(7).gameObject.SetActive(false);
        this.transform.GetChild(10).gameObject.SetActive(false);
        this.transform.GetChild(12).gameObject.SetActive(false);
    }
    /// <summary>
    /// Looks up the card by id and redraws the cell; an id of -1 is rejected with an error log.
    /// Cells whose grandparent is named "wrapContainer" first record the status through
    /// PlayerPageBag.SetCardHolderStatus.
    /// </summary>
    public void CardSelfRenewal(int cardID, CardStatus cardStatus)
    {
        if (cardID == -1)
        {
            Debug.LogError("card Id should not be -1!");
            return;
        }
        if (cardID != -1 && this.transform.parent.parent.name == "wrapContainer")
        {
            PlayerPageBag.SetCardHolderStatus(cardID, cardStatus);
        }
        CardSelfRenewal(ServiceFactory.SharedFactory.GetCardService().GetCard(cardID), cardStatus);
    }

    /// <summary>
    /// Rebuilds the star strip under child 2 with one small star object per possible star. Stars
    /// above the current count get a shadow sprite.
    /// </summary>
    public void refreshStar(Card card)
    {
        Transform textMesh = transform.GetChild(2);

		int nowStar = card.star ;
		int maxStar = card.topStar ;

        // The sentinels map to 3 and 4 as in CardSelfRenewal, and any count above 5 is capped at
        // 5.
        if (maxStar == -100)
        {
            maxStar = 3;
        }
        if(maxStar ==-99)
        {
            maxStar=4;
        }
        if (maxStar > 5)
        {
            maxStar = 5;
        }

        // Skips the rebuild when the same current star count is already drawn with exactly maxStar
        // star objects.
        if (myCardStarNumber == nowStar && transform.GetChild(2).childCount == maxStar)
        {
            return;
        }
        myCardStarNumber = nowStar;

        //每个星星之间的距离
        float spaceBetweenStarObject = -1.0f;
        //每个星星的宽
        float starObjectWidth = 16;

        // Old stars are destroyed and also detached. Destroy only takes effect at the end of the
        // frame, so without DetachChildren the childCount test above would still count them.
        if (textMesh.childCount > 0)
        {
            for (int i = 0; i < textMesh.childCount; i++)
            {
                GameObject go = textMesh.GetChild(i).gameObject;
                UnityEngine.Object.Destroy(go);
            }
            textMesh.DetachChildren();
        }
        //初始化自身destStar
        GameObject[] myStars = new GameObject[maxStar];

        //最左边star的x坐标
        float leftestStarPosition = -(maxStar * starObjectWidth + (maxStar - 1) * spaceBetweenStarObject) / 2;
        //实例化所有星星
        for (int i = 0; i < maxStar; i++)
        {
            // Loads the prefab from Resources at "UI/Player/star_Small" once for each star.
            myStars[i] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Player/star_Small"));
            myStars[i].name = "star" + i;
            //将星星关联到textmesh上面
            float starX = starObjectWidth / 2 * (i + 1) + spaceBetweenStarObject * i / 2;
            float desplacement = leftestStarPosition + starX - starObjectWidth / 2;
            myStars[i].transform.parent = textMesh;
            // Worked example for maxStar 3. When i is 0, starX is 8, the displacement is -23, and
            // x is -15. When i is 1, starX is 15.5, the displacement is -15.5, and x is 0. When i
            // is 2, starX is 23, the displacement is -8, and x is 15. The stars end up centred 15
            // units apart.
            myStars[i].transform.localPosition = new Vector3(starX + desplacement, -6.45f, 0);
            myStars[i].transform.localScale = Vector3.one;
        }
        //设置灰色阻影
        if (nowStar != maxStar)
        {
            if (maxStar == 2)
            {
                frameColor = "baise";
            }
            else if (maxStar == 3)
            {
                frameColor = "lvse";
            }
            else if (maxStar == 4)
            {
                frameColor = "lanse";
            }
            else if (maxStar == 5)
            {
                frameColor = "zise";
            }
            else
            {
                // Any maxStar below 2 logs a warning and falls back to "baise".
                Debug.LogWarning("Card quality error");
                frameColor = "baise";
            }
            for (int i = nowStar; i < maxStar; i++)
            {
                myStars[i].transform.GetComponent<UISprite>().spriteName =
                    "team_star_shadow_" + frameColor;
            }
        }


    }

    /// <summary>
    /// Picks a colour code from topStar (2 to 5) and sets the frame sprite to "kuang_" plus the
    /// code and the frame's first child to the level badge. For example, topStar 3 gives "kuang_lv"
    /// and "tujian_biankuang_dengji_lvse".
    /// </summary>
    public void RefreshCardFrame(int topStar, GameObject frame)
    {
        if (topStar == 2)
        {
            frameColor = "bai";
        }
        else if (topStar == 3)
        {
            frameColor = "lv";
        }
        else if (topStar == 4)
        {
            frameColor = "lan";
        }
        else if (topStar == 5)
        {
            frameColor = "zi";
        }
        else
        {
            // Any other topStar, including an unmapped sentinel, logs a warning and uses "bai".
            Debug.LogWarning("Card TopStar error");
            frameColor = "bai";
        }

        frame.transform.GetChild(0).GetComponent<UISprite>().spriteName = dengjiSpriteName + frameColor + "se";
        frame.GetComponent<UISprite>().spriteName = "kuang_"+frameColor;

    }
    public void refreshStarColor(Card card, StarStatus starStatus)
    {
		int nowStar = card.star ;
		int maxStar = card.topStar ;
        if (maxStar > 5)
        {
            maxStar = 5;
        }
        Transform trans = this.transform.GetChild(2);
        if (nowStar != maxStar)
        {
            for (int i = nowStar; i < maxStar; i++)
            {
            }
        }
    }
    public void CardHideSelect()
    {
        GetComponent<UIButton>().normalSprite =  "None";
    }
    /// <summary>
    /// Toggles the button's normal sprite between "selectHook" and "None". A card that is in the
    /// lineup is then forced back to "None", so it never stays hooked.
    /// </summary>
    public void CardHookControl()
    {
        Debug.Log("点了钩子!   我是："+this.gameObject.name);
        if (GetComponent<UIButton>().normalSprite != "selectHook")
        {
            GetComponent<UIButton>().normalSprite = "selectHook";
        }
        else
        {
            GetComponent<UIButton>().normalSprite =  "None";
        }
  
        int cardID = int.Parse(this.gameObject.name);
		if (ServiceFactory.SharedFactory.GetLineUpService().GetCardLineupIndex(cardID) != -1)
        {
            //already in lineup!
            GetComponent<UIButton>().normalSprite =  "None";
        }

    }
    /// <summary>
    /// Toggles child 1 on and off, the slot that CardSelfRenewal fills with the portrait.
    /// </summary>
    public void CardMaskContrl()
    {
		Debug.Log("点了蒙版!   我是：" + this.gameObject.name);
        if (!this.transform.GetChild(1).gameObject.activeSelf)
        {
            this.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            this.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void HideNotSelect()
    {
        this.transform.GetChild(7).gameObject.SetActive(false);
    }
    /// <summary>
    /// These hook handlers look up sprite ids by name through GetSpriteIdByName on a tk2dSprite
    /// attached to child 5.
    /// </summary>
    public void CardHookShowConfirm()
    {
        this.transform.GetChild(5).GetComponent<tk2dSprite>().spriteId =  this.transform.GetChild(5).GetComponent<tk2dSprite>().GetSpriteIdByName("HookConfirm");
    }
    public void CardHookShowCancel()
    {
        this.transform.GetChild(5).GetComponent<tk2dSprite>().spriteId =  this.transform.GetChild(5).GetComponent<tk2dSprite>().GetSpriteIdByName("HookCancel");
    }
    public void CardHookHide()
    {
        this.transform.GetChild(5).GetComponent<tk2dSprite>().spriteId =  this.transform.GetChild(5).GetComponent<tk2dSprite>().GetSpriteIdByName("None");
    }
    public void CardMaskShow()
    {
        this.transform.GetChild(4).gameObject.SetActive(true);
    }
    public void CardMaskHide()
    {
        this.transform.GetChild(4).gameObject.SetActive(false);
    }
    public void CardFrameNormalShow()
    {
        this.transform.GetChild(6).gameObject.SetActive(true);
        // The sprite id is assigned only when child 6 does not already show "Selecting".
        if (this.transform.GetChild(6).GetComponent<tk2dSprite>().spriteId != this.transform.GetChild(6).GetComponent<tk2dSprite>().GetSpriteIdByName("Selecting"))
        {
            this.transform.GetChild(6).GetComponent<tk2dSprite>().spriteId =  this.transform.GetChild(6).GetComponent<tk2dSprite>().GetSpriteIdByName("Selecting");
        }
    }
    public void CardFrameUpdateShow()
    {
        this.transform.GetChild(6).gameObject.SetActive(true);
        if (this.transform.GetChild(6).GetComponent<tk2dSprite>().spriteId != this.transform.GetChild(6).GetComponent<tk2dSprite>().GetSpriteIdByName("SelectingUpdate"))
        {
            this.transform.GetChild(6).GetComponent<tk2dSprite>().spriteId =  this.transform.GetChild(6).GetComponent<tk2dSprite>().GetSpriteIdByName("SelectingUpdate");
        }
    }
    public void CardFrameHide()
    {
        this.transform.GetChild(6).gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the position of the first sibling whose name parses to childIndex, or -1 if there is
    /// none. Every sibling must have an integer name, or int.Parse throws.
    /// </summary>
    int FoundCardIndex(int childIndex)
    {
        int theCardId = ServiceFactory.SharedFactory.GetCardService().GetCard(
            int.Parse(this.gameObject.name)).id;
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (int.Parse(transform.parent.GetChild(i).name) == childIndex)
            {
                return i;
            }
        }
        return -1;
    }
}
