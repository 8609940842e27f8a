/*
 * Handles a tap on a team-list entry and edits the three-slot lineup at the slot held in
 * PlayerListDisplay.cardButtonNumber. Clicked resolves the tapped card id and clears two guide
 * entries. SelectDo then removes, inserts or swaps that card, and finally posts a team-panel
 * refresh and a list hide. The parent object's name carries the data: either the marker
 * "CurrentSlotRow" or a card id written as an integer.
 */
using UnityEngine;
using System.Collections;
public class PlayerListSelect : MonoBehaviour {
	/// <summary>
	/// Fetched in Start and fetched again at the start of SelectDo.
	/// </summary>
	private ILineUpService lineUpService;

    // Use this for initialization
    void Start () {
		lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    private void Clicked()
    {
		int cardId;
		// A parent named "CurrentSlotRow" means the tapped entry is the card already in the
		// selected slot. Any other parent name must parse as an integer card id, or int.Parse
		// throws a FormatException.
		if(transform.parent.name =="CurrentSlotRow")
		{
			cardId = lineUpService.GetLineUp()[PlayerListDisplay.cardButtonNumber];


		}
		else
		{	
			cardId = int.Parse(transform.parent.name);
		}
		//clear guide teambox
		ServiceFactory.SharedFactory.GetGuideService().RemoveRecycleList(32);
		ServiceFactory.SharedFactory.GetGuideService().RemoveRecycleList(51);
		SelectDo(cardId);
	}
    /// <summary>
    /// Example with lineup [5, -1, 9] and selected slot 0. Tapping 5 empties slot 0, because slot 2
    /// still holds a card. Tapping 7, which is not in the lineup, puts 7 in slot 0. Tapping 9 swaps
    /// the two cards, giving [9, -1, 5].
    /// </summary>
    private void SelectDo(int cardId)
    {
    	lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
		// The old card is captured before any write so that the swap branch can move it into the
		// tapped card's former slot.
		int oldCardId = lineUpService.GetLineUp()[PlayerListDisplay.cardButtonNumber];
		int cardButtonNumber = PlayerListDisplay.cardButtonNumber;
		int cardIndex = calculateCardIndex(cardId);
        if (lineUpService.GetLineUp()[PlayerListDisplay.cardButtonNumber] == cardId)                //点击的原卡牌
        {
			int[] otherCardButtonNum = ReturnOtherCardNumber(PlayerListDisplay.cardButtonNumber);
			// Removing the only remaining card is refused. The code shows a general popup and
			// returns early, so neither the refresh nor the hide notification is posted and the
			// list stays open.
			if(lineUpService.GetLineUp()[otherCardButtonNum[0]] == -1 && lineUpService.GetLineUp()[otherCardButtonNum[1]] == -1)
			{
				Debug.Log("必须有一只鱼!!");
				UIPreloader.isPassGuideActive = true;
				Hashtable uiParameters = new Hashtable();
				uiParameters.Add(ConmonPop.GENERAL_MESSAGE_KEY,"至少需要有一名队员在队伍中哦");
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, uiParameters);
				return;
			}
            lineUpService.ChangeToLineup(PlayerListDisplay.cardButtonNumber, -1);
			string cardIdStr = "-1";
			// Renames the parent's first child to "-1" so the row's name matches the now-empty
			// slot.
			transform.parent.GetChild(0).name = cardIdStr;
        }
        else if (cardIndex == -1)       //点击的原卡牌上的新卡牌？！
        {
            lineUpService.ChangeToLineup(PlayerListDisplay.cardButtonNumber, cardId);
			transform.parent.GetChild(0).name  =cardId.ToString();
            // The team-change KPI is reported with a count of 1 when a card is added or swapped,
            // but not when one is removed.
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CHANGE_TEAM_ONE ,1);
        }
        else if (cardIndex != -1 && lineUpService.GetLineUp()[PlayerListDisplay.cardButtonNumber] != cardId)   //点击的是原卡牌以外的卡牌
        { 
            Debug.Log("clickcardnum " + cardIndex + " " + cardButtonNumber );

            // Both writes use indices captured before the change. The tapped card's old slot
            // receives the displaced card first, and then the selected slot receives the tapped
            // card.
            lineUpService.ChangeToLineup(cardIndex, oldCardId);
            lineUpService.ChangeToLineup(cardButtonNumber, cardId);
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CHANGE_TEAM_ONE ,1);
        }
        else
        {
            Debug.LogError("ERROR!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
		// Posted after every branch that completes, so the team panel redraws and the list closes.
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_TEAMPANEL);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TEAM_LIST_HIDE);
    }

	/// <summary>
	/// Returns the two slot indices other than cardIdx; for example, 1 gives {0, 2}. An index
	/// outside 0–2 falls through and returns {0, 0}.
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

    /// <summary>
    /// 获取要点击的卡牌在阵容中的index
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public int calculateCardIndex(int cardId)
    {
        // Scans slots 0–2 in order and returns the first slot holding cardId, or -1 when no slot
        // holds it.
        for (int i = 0; i < 3; i++)
        {
            if (lineUpService.GetLineUp()[i] == cardId)
            {
                return i;
            }
        }
        return -1;
    }
	
}
