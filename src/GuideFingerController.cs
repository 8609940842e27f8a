/*
 * Drives the tutorial overlay from the guide service's current index, step and step data. Start
 * caches child objects and subscribes to show, hide, move-finger, in-game-guide-end and
 * fly-guide-next notifications. StartMoveFinger lays out a step: the pointing finger, an optional
 * coach or student conversation, a masking overlay, a particle effect, or the fly-mode panel that
 * pauses the game. ClickConversationToNext advances lines through the static ConversationIndex;
 * when the lines run out it resumes the game, runs step-specific actions and shows the finger
 * after the step's delay. Child 0 holds two finger variants, and GetIsForceGuide chooses which one
 * is shown or moved.
 */
using UnityEngine;
using System.Collections;

public class GuideFingerController : MonoBehaviour
{

    /// <summary>
    /// Current finger variant; it is reassigned from child 0's children each time a step is shown,
    /// hidden or moved, so the value cached in Start is replaced on first use.
    /// </summary>
    private GameObject fingerObj;
    public static string CAN_TALK = "CAN_TALK";
    /// <summary>
    /// Static, so the position within the current step's conversation is shared across instances
    /// and persists between calls; it goes back to 0 only when a conversation runs out.
    /// </summary>
    public static int ConversationIndex = 0;
    private GameObject coachObj;
    private GameObject studentObj;
    /// <summary>
    /// Container for the guide's particle effect; old children are cleared before a new effect is
    /// added, so at most one effect stays under it.
    /// </summary>
    private GameObject fxObj;
    /// <summary>
    /// Compared with 2 and 3 at step 0 of guide 50, and also of guide 49 when a conversation ends,
    /// to choose the up or down intro.
    /// </summary>
    public static int IntroIndex=0;
    

    void Awake()
    {

    }
    void Start()
    {
        // Child layout used throughout: 0 finger variants, 1 conversation with coach at 1/0 and
        // student at 1/1, 2 overlay, 3 fly-mode panel, 4 effect container, 5 end-of-guide panel.
        fingerObj = transform.GetChild(0).gameObject;
        coachObj = transform.GetChild(1).GetChild(0).gameObject;
        studentObj = transform.GetChild(1).GetChild(1).gameObject;
		fxObj = transform.GetChild(4).gameObject;
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_GUIDE_FINGER_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_START_MOVE_FINGER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_INGAME_GUIDE_END);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_NOTIFI_FLY_GUIDE_TO_NEXT);

    }
    public void InGameGuideEnd()
    {
        // Shows the end panel and marks the main task finished: the complete flag is set and the
        // progress count set to 1. The two logs print the completion flag before and after the
        // change.
        transform.GetChild(5).gameObject.SetActive(true);
        Task mainTask = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();

		Debug.LogError("   mainTask   "+ mainTask.id+"   " +ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTask.id));
        ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(mainTask.id,true);
		ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(mainTask.id,1);
	
	Debug.LogError("   mainTask   "+ mainTask.id+"   " +ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTask.id));
    }
    /// <summary>
    /// 指引死亡按钮
    /// </summary>
    public void CloseGameGuideEnd()
    {
        // Closing the end panel also ends the run through the player's ActualDie.
        transform.GetChild(5).gameObject.SetActive(false);
        Player.sharedPlayer().ActualDie();

    }
    /// <summary>
    /// 是否是强制指引
    /// </summary>
    /// <returns></returns>
    private bool GetIsForceGuide()
    {
        // Guide indices 0, 2, 47, 48 and 52 use the first finger variant; any other index,
        // including -1, uses the second. GetGuideIndex is queried again for each comparison.
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0 ||
           ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 2 ||
           ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 47 ||
            ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 48 ||
           ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 52)
        {
            return true;
        }
        return false;
    }
    private void HideGuideFingerPage()
    {
		// With the guide finished (-1), both variants are hidden, because the index no longer
		// tells which one was left visible; otherwise only the current variant is hidden.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
        {
            transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            if (GetIsForceGuide())
            {
               fingerObj = transform.GetChild(0).transform.GetChild(0).gameObject;
            }
            else
            {
                fingerObj = transform.GetChild(0).transform.GetChild(1).gameObject;
            }
			fingerObj.SetActive(false);
            
        }
		// Hiding the finger also removes any guide effect.
		CloseFX();
		
    }
	private void CloseFX(){
		if(fxObj.transform.childCount>0){
			// Destroy takes effect at the end of the frame, so childCount stays the same while the
			// loop runs and every child is reached.
			for (int i = 0; i < fxObj.transform.childCount; ++i)
		    {  
		        Destroy(fxObj.transform.GetChild(i).gameObject);
		    }
		}

		 // DetachChildren then empties the container at once, so childCount reads 0 straight away
		 // and a newly added effect becomes its only child.
		 fxObj.transform.DetachChildren();
		Debug.Log("<color=teal>close texiao"+fxObj.transform.childCount+"</color> ");
	}
    private void ShowGuideFingerPage()
    {
        if (GetIsForceGuide())
        {
            fingerObj = transform.GetChild(0).transform.GetChild(0).gameObject;
        }
        else
        {
            fingerObj = transform.GetChild(0).transform.GetChild(1).gameObject;
        }
        fingerObj.SetActive(true);
        Debug.Log("finger show");
 

    }
  
    private void StartMoveFinger(Notification notif)
    {
        // A notification carrying data suppresses the conversation popup; a null notification (as
        // passed from ClickConversationToNext) or one without data lets it appear.
        bool isPop = true;
        Debug.Log(notif);
        if (notif != null && notif.data != null)
        {
            isPop = false;
        }
        GuideStepData guideStepData = ServiceFactory.SharedFactory.GetGuideService().GetGuideStepFingerMoveData();
        int guideIndex = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        int guideStep = ServiceFactory.SharedFactory.GetGuideService().GetGuideStep();
        // Guide over: hide both finger variants, the conversation and the overlay, then stop; the
        // fly-mode panel is left as it is.
        if (guideIndex == -1)
        {
            transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            return;
        }
        if (guideStepData.isFlyMod)
        {
			Debug.Log("<color=teal>222222222222222222222 </color> ");
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = guideStepData.stepDisc;
            // All six option children are hidden first so only the one chosen by flyModClickType
            // shows; that value must be a valid child index under the panel, and the option's own
            // child 0 is moved to the configured position.
            transform.GetChild(3).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(3).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(4).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(6).gameObject.SetActive(false);
            transform.GetChild(3).GetChild(guideStepData.flyModClickType).gameObject.SetActive(true);
            transform.GetChild(3).GetChild(guideStepData.flyModClickType).GetChild(0).localPosition = guideStepData.flyModClickTypePosition;
            // The arrow toggle runs after the chosen option is enabled, so when flyModClickType is
            // 5 and hasArrow is false, that option ends up hidden.
            if (guideStepData.hasArrow)
            {
                transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
            }
            // Fly mode keeps the game paused until NotifiFlyModeToNext posts the return
            // notification.
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_GAME);

        }
        else
        {
            // The conversation opens only in coach mode, while lines remain and no notification
            // data blocked it; the game is paused only on the first line and only when a player
            // exists.
            if (guideStepData.IsCoachMod && ConversationIndex < guideStepData.Conversation.Length && isPop)
            {
                transform.GetChild(1).gameObject.SetActive(true);
                if (Player.sharedPlayer() != null && ConversationIndex == 0)
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_GAME);
                }
                if (guideStepData.IsCoachTalking[ConversationIndex])
                {
                    coachObj.transform.GetChild(0).GetComponent<UILabel>().text
                    = guideStepData.Conversation[ConversationIndex];
                    coachObj.SetActive(true);
                    studentObj.SetActive(false);

                }
                else
                {
                    studentObj.transform.GetChild(0).GetComponent<UILabel>().text
                    = guideStepData.Conversation[ConversationIndex];
                    studentObj.SetActive(true);
                    coachObj.SetActive(false);

                }
            }
            // The overlay uses hideData[0], placing its x and y as the local y of the two pieces,
            // with the third piece hidden; ClickConversationToNext moves them again for later
            // lines.
            if (guideStepData.IsHideMode != null && guideStepData.IsHideMode[0])
            {
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                transform.GetChild(2).GetChild(0).localPosition = new Vector3(0, guideStepData.hideData[0].x, 0);
                transform.GetChild(2).GetChild(1).localPosition = new Vector3(0, guideStepData.hideData[0].y, 0);
            }
            // Guide 12 hides child 2 of both speech bubbles; every other guide shows it.
            if (guideIndex == 12)
            {
                transform.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                transform.GetChild(1).GetChild(1).GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                transform.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
                transform.GetChild(1).GetChild(1).GetChild(2).gameObject.SetActive(true);
            }
            Vector2 pos = new Vector2(guideStepData.stepPosition.x, guideStepData.stepPosition.y);

            if (GetIsForceGuide())
            {
                fingerObj = transform.GetChild(0).transform.GetChild(0).gameObject;
            }
            else
            {
                fingerObj = transform.GetChild(0).transform.GetChild(1).gameObject;
            }
            fingerObj.transform.localPosition = new Vector3(pos.x, pos.y, guideStepData.stepPosition.z);
            // While the conversation panel is up, the finger is not shown here;
            // ClickConversationToNext shows it after the last line.
            if (!transform.GetChild(1).gameObject.activeSelf)
            {
                StartCoroutine(DelayShowFinger(guideStepData.stepDelay));
            }
            if (guideStepData.FXname != null)
            {
				// The old effect is cleared before the new one is loaded from the particles
				// resource folder, parented under the container and placed at the configured
				// position.
				if(fxObj.transform.childCount>0){
					for (int i = 0; i < fxObj.transform.childCount; ++i)
				    {  
				        Destroy(fxObj.transform.GetChild(i).gameObject);
				    }
				}
				fxObj.transform.DetachChildren();

                GameObject fx = (GameObject)Instantiate(Resources.Load("particles/" + guideStepData.FXname));
                fx.transform.parent = fxObj.transform;
                fx.transform.localScale = new Vector3(569, 569, 569);
                fx.transform.localPosition = guideStepData.FXPosition;

            }
			// For guide 50 step 0, IntroIndex 2 sets intro type 2 and posts the up intro, and 3
			// sets type 3 and posts the down intro; other values do nothing.
			if(guideIndex == 50 && guideStep == 0){
				if(IntroIndex == 2){
				          Debug.Log("<color=teal>upupupupup</color> ");
				          Player.sharedPlayer().setIntroType(2);
						NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_UP);
				}else if(IntroIndex == 3){
						  Debug.Log("<color=teal>DOWNDOWNDOWN</color> ");
				          Player.sharedPlayer().setIntroType(3);
						NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_DOWN);
				}
				
			}
        }
    }
    /// <summary>
    /// 点击对话框到下一步
    /// </summary>
    private void ClickConversationToNext()
    {
        int guideIndex = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        GuideStepData guideStepData = ServiceFactory.SharedFactory.GetGuideService().GetGuideStepFingerMoveData();
        int guideStep = ServiceFactory.SharedFactory.GetGuideService().GetGuideStep();
        ConversationIndex++;
        if (ConversationIndex < guideStepData.Conversation.Length)
        {
            if (guideStepData.IsCoachTalking[ConversationIndex])
            {
                coachObj.transform.GetChild(0).GetComponent<UILabel>().text
                = guideStepData.Conversation[ConversationIndex];
                coachObj.SetActive(true);
                studentObj.SetActive(false);
                if (guideIndex == 12 && guideStep == 4 && ConversationIndex == 1)
                {
                    coachObj.transform.localPosition = new Vector3(coachObj.transform.localPosition.x, 335, coachObj.transform.localPosition.z);
                }
                else
                {
                    coachObj.transform.localPosition = new Vector3(coachObj.transform.localPosition.x, -282, coachObj.transform.localPosition.z);
                }
            }
            else
            {
                studentObj.transform.GetChild(0).GetComponent<UILabel>().text
                    = guideStepData.Conversation[ConversationIndex];
                studentObj.SetActive(true);
                coachObj.SetActive(false);
            }
            // Each line can open the overlay with its own hideData entry, so IsHideMode and
            // hideData must be at least as long as Conversation.
            if (guideStepData.IsHideMode != null && guideStepData.IsHideMode[ConversationIndex])
            {
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(2).GetChild(0).localPosition = new Vector3(0, guideStepData.hideData[ConversationIndex].x, 0);
                transform.GetChild(2).GetChild(1).localPosition = new Vector3(0, guideStepData.hideData[ConversationIndex].y, 0);
            }
        }
        else
        {

            HideConversation();

            if (guideIndex == 0 && guideStep == 4)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);
            }

            // Here ConversationIndex equals the line count, so this matches a four-line
            // conversation in guide 12 step 3; that case keeps the overlay with only its third
            // piece, and every other ending hides it.
            if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 12 && guideStep == 3 && ConversationIndex == 4)
            {
                transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
            // Reset before the StartMoveFinger call below so the next step's conversation starts
            // at its first line.
            ConversationIndex = 0;
            // guideIndex, guideStep and guideStepData still hold the values read before this
            // advance, so the checks below and the final delay use the old step.
            if (guideIndex == 12 && guideStep == 4)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
                StartMoveFinger(null);
            }
            // Guide 52 keeps the game paused after its conversation ends.
            if (Player.sharedPlayer() != null && guideIndex != 52)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
            }

            // Guide 15 step 0 opens the buy panel for pet 0 as a coin purchase with cost 1.
            if (guideIndex == 15 && guideStep == 0)
            {
   	            //特殊处理 新手指引买入逻辑
                Pet buyPet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(0);
                Debug.Log(buyPet.id + "xxxxxxxx");
                Hashtable userInfo = new Hashtable();
                userInfo.Add(MarketCardController.CARD_ID + 0, buyPet.id);//大卡片ID
                userInfo.Add(MarketCardController.IS_PLAYER, false);
                userInfo.Add(MarketCardController.IS_COIN, true);
                userInfo.Add(MarketCardController.COST_VALUE, 1);
                userInfo.Add(MarketCardController.BUTTON_INDEX, 4);
                userInfo.Add(MarketCardController.IS_FROM_RECRUIT, false);
                userInfo.Add(MarketCardController.LEFT_FREE_COUNT, 0);
                MarketPetController.PET_TYPE = false;
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, userInfo);
            }
            // Guide 23 ends the guide by setting the index to -1, so the DelayShowFinger started
            // at the end of this method finds -1 and shows no finger.
            if (guideIndex == 23)
            {
				//特殊处理，新指引每日福利
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_CARD_DAILY_WELFARE);
            }
			
			  // Same intro choice as in StartMoveFinger, applied here to guide 49 as well.
			  if (guideIndex == 49 || guideIndex == 50)
            {
				if(guideStep == 0 ){
					if(IntroIndex == 2){
				          Debug.Log("<color=teal>upupupupup</color> ");
				          Player.sharedPlayer().setIntroType(2);
						NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_UP);
				}else if(IntroIndex == 3){
						  Debug.Log("<color=teal>DOWNDOWNDOWN</color> ");
				          Player.sharedPlayer().setIntroType(3);
						NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_DOWN);
				}
				}
				
            }

            // Shows the finger after the delay of the step read at the top of this method.
            StartCoroutine(DelayShowFinger(guideStepData.stepDelay));
        }
    }

    /// <summary>
    /// 直升滞空指引
    /// </summary>
    private void ClickFlyModeToNext()
    {
        // Clicks on step 0 are ignored; other steps close the fly panel through
        // NotifiFlyModeToNext.
        int guideStep = ServiceFactory.SharedFactory.GetGuideService().GetGuideStep();
        if (guideStep == 0)
        {
            return;
        }
        else
        {
            NotifiFlyModeToNext();
        }
    }
	public void NotifiFlyModeToNext(){
		// The option index is read before the step advances, so the option that was shown is the
		// one hidden. The guide then moves to the next step, and the game resumes through the
		// return notification and the cleared pause flag.
		GuideStepData guideStepData = ServiceFactory.SharedFactory.GetGuideService().GetGuideStepFingerMoveData();
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(3).GetChild(guideStepData.flyModClickType).gameObject.SetActive(false);
        ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
        if (Player.sharedPlayer() != null)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        }
        Player.sharedPlayer().isPause = false;
        Debug.Log("-------------------------------------------------------------------------------------------" + Player.sharedPlayer().isPause
            + "   " + Player.sharedPlayer().clockScale + "  " + Time.timeScale);
	}
    private void ShowConversation()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }
    private void HideConversation()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }
    IEnumerator DelayTouchSwichL()
    {
        // Waits half a second, then turns the player left; DelayTouchSwichR does the same to the
        // right.
        yield return new WaitForSeconds(0.5f);
        Player.sharedPlayer().turnLeft();
    }
    IEnumerator DelayTouchSwichR()
    {
        yield return new WaitForSeconds(0.5f);
        Player.sharedPlayer().turnRight();
    }
    IEnumerator DelayShowFinger(float time)
    {
        yield return new WaitForSeconds(time);
        // The guide may have ended during the wait, as with guide 23, so the index is checked
        // again before showing the finger.
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1)
        {
            ShowGuideFingerPage();
        }

    }
}
