/*
 * Drives the upgrade (feeding) and evolution modes of the card bag page through the shared static
 * GeneralControler.bagStatus. That flag moves NORMAL → UPGRADE → NORMAL or NORMAL → EVOLUTION →
 * NORMAL. One button handler both enters a mode and, on the second press, commits it:
 * RefreshUpdatepageUpdate charges coins and feeds GeneralControler.selectCards into the default
 * card, while Evolution plays an effect and finishes the stage change in a delayed coroutine.
 * Cancel leaves either mode without spending anything. Card visuals follow through PlayerPageBag
 * status changes and NotificationCenter posts, and fed cards and entries named NOT_USED_KEY are
 * pruned from PlayerPageBag.IdToGameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardUpgrade : MonoBehaviour
{
    /// <summary>
    /// Results of the last feed, written around the FeedCards call and public static so they
    /// outlive this component; beforeExp and laterExp are the default card's exp before and after.
    /// </summary>
    public static int beforeExp = 0;
    public static int laterExp;
    /// <summary>
    /// Levels gained by the last feed, afterLevel minus beforeLevel; e.g. a card going from level 3
    /// to 5 stores 2, and a feed that adds exp without a level stores 0.
    /// </summary>
    public static int updateLevel;
    /// <summary>
    /// Level before the last feed; it is assigned through the qualified name
    /// CardUpgrade.beforeLevel because the method that sets it declares a local of the same name.
    /// </summary>
    public static int beforeLevel;
    private void Start()
    {
        // Subscribes to the upgrade-cancel and upgrade-page refresh notifications on the shared
        // NotificationCenter.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_UPGRADE_CANCEL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_UPDATE);
    }
    /// <summary>
    /// Two-press handler for the upgrade button. In NORMAL it switches the bag into UPGRADE
    /// selection mode. In UPGRADE it checks the coin cost of the selected feed cards and, if they
    /// are affordable, feeds them and returns to NORMAL. In EVOLUTION it does nothing beyond the
    /// guide check and the price notification.
    /// </summary>
    public void RefreshUpdatepageUpdate()
    {
        // Guide step 20 starts only the first time and only while no guide step is running (index
        // -1); it is then marked as seen, so later presses skip it.
        if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(20) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(20);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(20);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
        int cardTeamNum = ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
        int defaultCardID = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
        // Keys are copied into a list because entries are removed from IdToGameObject inside the
        // loops below, which would break an enumeration over the live Keys collection.
        IList<int> allHasCards = new List<int>(PlayerPageBag.IdToGameObject.Keys);
        // Posted on every press before the state branch, so the price display refreshes even when
        // nothing else changes.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPGRADE_PRICE);
        if (GeneralControler.bagStatus == BagStatus.NORMAL)
        {
            // Swaps which of child 0 and child 2 is shown; a confirmed upgrade swaps them back.
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
        
           

            // Every holder is reset to the cancelable selection state first, and the team and
            // default card statuses below then overwrite specific cards, so this order decides the
            // final look.
            PlayerPageBag.SetAllCardHolderStatus(CardStatus.UPGRADE_CHOSE_CANCEL);
            foreach (int id in allHasCards)
            {
                GameObject card = PlayerPageBag.IdToGameObject[id];
                // Objects named NOT_USED_KEY are dropped from the map instead of being renewed.
                if (card.name.Equals(PlayerPageBag.NOT_USED_KEY))
                {
                    PlayerPageBag.IdToGameObject.Remove(id);
                    continue;
                }
                card.GetComponent<CardSelfControl>().CardSelfRenewal(id, CardStatus.UPGRADE_CHOSE_CANCEL);
            }


            // Only the first cardTeamNum slots of the continuous lineup are read, so the array
            // must hold at least that many ids.
            int[] cardTeamId = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
            for (int i = 0; i < cardTeamNum; i++)
            {
                PlayerPageBag.ChangeCardStatus(cardTeamId[i], CardStatus.UPGRADE_TEAM);
            }
            // Set after the team loop, so the default card's selected status overrides the plain
            // team status when the card is also in the lineup.
            bool isInLineUp = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardID);
            if (isInLineUp)
            {
                PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.UPGRADE_TEAM_SELECTED);
            }
            else
            {
                PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.UPGRADE_SELECTED);
            }
            // Toggles the down panel, since DownPanelControl flips its position on each post; the
            // mode flag is changed last, after the page is set up.
            NotificationCenter.DefaultCenter.PostNotification(this, "DownPanel");
            GeneralControler.bagStatus = BagStatus.UPGRADE;
        }
        else if (GeneralControler.bagStatus == BagStatus.UPGRADE)
        {
            int userCoin = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
            bool coinIsEnough = false;
            int needCoin = 0;
            // With no cards selected, the confirm counts as affordable and just leaves upgrade
            // mode without charging. Otherwise the cost is the sum of GetCostOfFeedCard over each
            // card's topStar and level: costs of 100 and 250 give needCoin 350, and a balance of
            // 300 posts UI_COIN_SHORTAGE and leaves the bag in UPGRADE with the selection kept.
            if (GeneralControler.selectCards.Count != 0)
            {
                for (int i = 0; i < GeneralControler.selectCards.Count; i++)
                {
                    needCoin += ServiceFactory.SharedFactory.GetGameDataService().GetCostOfFeedCard(GeneralControler.selectCards[i].topStar, GeneralControler.selectCards[i].level);
                }
                if (userCoin >= needCoin)
                {
                    coinIsEnough = true;
                }
                else
                {
                    coinIsEnough = false;
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
                }
            }
            else
            {
                coinIsEnough = true;
            }
            // Holders are restored to NORMAL in the same order used on entry: all holders, then
            // team slots, then the default card.
            if (coinIsEnough)
            {
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(0).gameObject.SetActive(true);
                PlayerPageBag.SetAllCardHolderStatus(CardStatus.NORMAL);
                foreach (int id in allHasCards)
                {
                    GameObject card = PlayerPageBag.IdToGameObject[id];
                    if (card.name.Equals(PlayerPageBag.NOT_USED_KEY))
                    {
                        PlayerPageBag.IdToGameObject.Remove(id);
                        continue;
                    }
                    card.GetComponent<CardSelfControl>().CardSelfRenewal(id, CardStatus.NORMAL);
                }

                int[] cardTeamId = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
                for (int i = 0; i < cardTeamNum; i++)
                {
                    PlayerPageBag.ChangeCardStatus(cardTeamId[i], CardStatus.NORMAL_TEAM);
                }
                bool isInLineUp = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardID);
                if (isInLineUp)
                {
                    PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_TEAM_SELECTED);
                }
                else
                {
                    PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_SELECTED);
                }
                // The charge, the KPI updates and the feeding happen only when at least one card
                // is selected.
                if (GeneralControler.selectCards.Count != 0)
                {
                    ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_FEED_A_CARD);
                    ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_CION);
                    // Coins are deducted before FeedCards runs, using the total computed above.
                    ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-needCoin);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
                    // Exp and level are read just before and just after FeedCards, so the static
                    // fields describe exactly this feed.
                    beforeExp = ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardID).exp;
                    int beforeLevel = ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardID).level;
                    ServiceFactory.SharedFactory.GetCardService().FeedCards(GeneralControler.selectCards, defaultCardID);
                    laterExp = ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardID).exp;
                    int afterLevel = ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardID).level;
                    updateLevel = afterLevel - beforeLevel;
                    CardUpgrade.beforeLevel = beforeLevel;
                    
                    // Analytics event recording the fed card's id and its start and end levels.
                    IDictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add("CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_ID", defaultCardID.ToString());
                    parameters.Add("CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_START_LEVEL", beforeLevel.ToString());
                    parameters.Add("CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_END_LEVEL", afterLevel.ToString());
                    FlurryAgent.logEvent("CARD_FLURRY_AGENT_UPGRADE_CARD", parameters);



                    // Fed cards are removed from the bag map by id before the selection list is
                    // cleared, because the ids are read from that list.
                    for (int i = 0; i < GeneralControler.selectCards.Count; i++ )
                    {
                        int id = GeneralControler.selectCards[i].id;
                        PlayerPageBag.IdToGameObject.Remove(id);
                    }
                    GeneralControler.selectCards.Clear();
                    PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL);
                    Hashtable ht = new Hashtable();
                    // The default-card refresh gets a 3.5 second delay; evolution passes 0.1
                    // instead.
                    ht.Add(PlayerPageBag.UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY, 3.5f);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_ISTUPO);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD, ht);
                    // Lineup membership is queried again after feeding and the refresh posts, and
                    // the selected status is reapplied over the NORMAL set just before.
                    isInLineUp = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardID);
                    if (isInLineUp)
                    {
                        PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_TEAM_SELECTED);
                    }
                    else
                    {
                        PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_SELECTED);
                    } 
                    // Posted last, after the default card's status is final.
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_UPGRADE_PROCESS_START);
                }
                NotificationCenter.DefaultCenter.PostNotification(this, "DownPanel");
                // The mode returns to NORMAL whether or not anything was fed.
                GeneralControler.bagStatus = BagStatus.NORMAL;

                //刷新标签页，便于打开时红点显示
                transform.parent.GetChild(0).GetComponent<UIScrollView>().ResetPosition();
            }

            
        }else if (GeneralControler.bagStatus == BagStatus.EVOLUTION)
        {
         
        }
    }

    /// <summary>
    /// Particle effect spawned when an evolution is committed; kept here so WaitForEvolution can
    /// destroy it four seconds later.
    /// </summary>
    private GameObject jieJieTeXiao;
    /// <summary>
    /// Two-press handler for the evolution button. The first press in NORMAL enters EVOLUTION mode.
    /// The second commits it when a feed card is selected; otherwise it shows a message and stays
    /// in EVOLUTION.
    /// </summary>
    public void Evolution()
    {
        // Same first-time guide pattern as upgrade, using step 21.
        if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(21) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(21);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(21);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
        // The default card is captured now, and WaitForEvolution uses this object after its delay.
        Card selectCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
        if (GeneralControler.bagStatus == BagStatus.NORMAL)
        {
            // Shows child 3 and hides child 1; committing or canceling shows child 1 again.
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REFRESH_START_EFFECT);
            Debug.Log("normal");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_EVOLUTION_GAG);
            GeneralControler.bagStatus = BagStatus.EVOLUTION;
        }
        else if (GeneralControler.bagStatus == BagStatus.EVOLUTION)
        {
            Debug.Log("evolution");
            if (GeneralControler.selectCards.Count != 0)
            {
                transform.GetChild(3).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                UIAudioController.sharedUIAudio().cardEvalutionAudio.Play();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_DESTROY_START_EFFECT);
                // The effect is parented under the second child of the parent's second child at a
                // fixed local offset, and its own first child is pushed to z 100.
                jieJieTeXiao = Instantiate(Resources.Load("particles/JingJieTeXiao_0320")) as GameObject;
                jieJieTeXiao.transform.parent = this.transform.parent.GetChild(1).transform.GetChild(1);
                jieJieTeXiao.transform.localPosition = new Vector3(-6.9f, -33.2f, -800f);
                jieJieTeXiao.transform.localScale = new Vector3(1f, 1f, 1f);
                jieJieTeXiao.transform.GetChild(0).localPosition = new Vector3(jieJieTeXiao.transform.GetChild(0).localPosition.x, jieJieTeXiao.transform.GetChild(0).localPosition.y, 100f);
               
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PLAYER_EVOLUTION_ONE);
                // Set here and cleared when WaitForEvolution resumes four seconds later; bagStatus
                // stays EVOLUTION for that whole time.
                MyButton.isFreeze = true;
                // Both coroutines run together: the start effect is re-added at 2.5 seconds,
                // before the evolution completes at 4 seconds.
                StartCoroutine(WaitForAddStartEffect());
                StartCoroutine(WaitForEvolution(selectCard));
            }
            else
            {
                ConmonPop.passShowSimpleMessage(this, this.transform.position, "需要选择一张相同角色作为突破材料", false);
            }
            
        }
    }

    /// <summary>
    /// Sends the confirm press to the handler for the current mode; the upgrade path hides the
    /// preview before committing, and NORMAL does nothing.
    /// </summary>
    public void Confirm()
    {
        if (GeneralControler.bagStatus == BagStatus.UPGRADE)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_HIDE_UPGRADE_PREVIEW);
            RefreshUpdatepageUpdate();
        }
        else if (GeneralControler.bagStatus == BagStatus.EVOLUTION)
        {
            Evolution();
        }
    }
    

    

    /// <summary>
    /// Delegates to Cancel.
    /// </summary>
    public void UpgradeCanel()
    {
        Cancel();
    }
    
    /// <summary>
    /// Leaves upgrade or evolution mode without spending coins or consuming cards. The effect, the
    /// preview and children 2 and 3 are hidden in every state, so a call in NORMAL still does those
    /// steps.
    /// </summary>
    public void Cancel()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_DESTROY_START_EFFECT);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_HIDE_UPGRADE_PREVIEW);
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        int[] cardTeamId = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
        int cardTeamNum = ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
        int defaultCardID = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
        IList<int> allHasCards = new List<int>(PlayerPageBag.IdToGameObject.Keys);
        // Repeats the restore steps of a confirmed upgrade: NORMAL holders, team slots, the
        // default card's selected status, then the panel toggle; the selection is discarded.
        if (GeneralControler.bagStatus == BagStatus.UPGRADE)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            PlayerPageBag.SetAllCardHolderStatus(CardStatus.NORMAL);
            foreach (int id in allHasCards)
            {
                GameObject card = PlayerPageBag.IdToGameObject[id];
                if (card.name.Equals(PlayerPageBag.NOT_USED_KEY))
                {
                    PlayerPageBag.IdToGameObject.Remove(id);
                    continue;
                }
                card.GetComponent<CardSelfControl>().CardSelfRenewal(id, CardStatus.NORMAL);
            }

            for (int i = 0; i < cardTeamNum; i++)
            {
                PlayerPageBag.ChangeCardStatus(cardTeamId[i], CardStatus.NORMAL_TEAM);
            }
            bool isInLineUp = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardID);
            if (isInLineUp)
            {
                PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_TEAM_SELECTED);
            }
            else
            {
                PlayerPageBag.ChangeCardStatus(defaultCardID, CardStatus.NORMAL_SELECTED);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "DownPanel");
            GeneralControler.bagStatus = BagStatus.NORMAL;
            GeneralControler.selectCards.Clear();
        }
        else if (GeneralControler.bagStatus == BagStatus.EVOLUTION)
        {
            // Restores child 1 and the parent's bag children to their NORMAL visibility, matching
            // what WaitForEvolution does after a completed evolution.
            transform.GetChild(1).gameObject.SetActive(true);
            transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(false);
            GeneralControler.selectCards.Clear();
            GeneralControler.bagStatus = BagStatus.NORMAL;
        }
        

        
    }

    /// <summary>
    /// Finishes an evolution after the four second effect. It unfreezes buttons, removes the effect
    /// and advances selectCard's stage using the first selected card as material. It then resets
    /// the selection, the mode and the bag visuals and makes the evolved card the default.
    /// GeneralControler.selectCards must still hold that card when the wait ends, since index 0 is
    /// read twice.
    /// </summary>
    IEnumerator WaitForEvolution(Card selectCard)
    {
        yield return new WaitForSeconds(4.0f);
        MyButton.isFreeze = false;
        Destroy(jieJieTeXiao);
        ServiceFactory.SharedFactory.GetCardService().GoToNextStage(selectCard.id, GeneralControler.selectCards[0].id);
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_ID", selectCard.id.ToString());                    
        parameters.Add("CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_END_STAR", selectCard.star.ToString());
        FlurryAgent.logEvent("CARD_FLURRY_AGENT_EVOLUTION_CARD", parameters);
        // The feed card's id is read again and removed from the bag map before the selection is
        // cleared.
        int feedCardId = GeneralControler.selectCards[0].id;
        PlayerPageBag.IdToGameObject.Remove(feedCardId);
        GeneralControler.selectCards.Clear();
        GeneralControler.bagStatus = BagStatus.NORMAL;
        transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
        transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
        transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(false);
        // The evolved card becomes the default before the refresh posts that follow.
        ServiceFactory.SharedFactory.GetCardService().SetDefaultCard(selectCard.id);
        Hashtable data = new Hashtable();
        // A 0.1 second delay for the default-card refresh, shorter than the 3.5 used after
        // feeding.
        data.Add(PlayerPageBag.UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY, 0.1f);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_ISTUPO);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);//转图
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD, data);
        Debug.LogError("SHIFO TUPO");
    }

    /// <summary>
    /// Re-adds the start effect 2.5 seconds after an evolution is committed, inside the four second
    /// wait of WaitForEvolution.
    /// </summary>
    IEnumerator WaitForAddStartEffect()
    {
        yield return new WaitForSeconds(2.5f);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REFRESH_ADD_START_EFFECT);

    }

    /// <summary>
    /// Waits one frame before refreshing the bag and the information panel.
    /// </summary>
    IEnumerator RefreshNormalBag()
    {
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
    }
}
