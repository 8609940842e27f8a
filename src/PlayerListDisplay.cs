using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lineup slot's button: a tap opens the team list for slot buttonNumber, unless that slot is still
/// locked. The list (playerList, whose child 0 is the inactive row template) gets the slot's own card
/// first, in row "CurrentSlotRow", then a row named by card id for every other owned card; each row's
/// child 0 is the card's widget, and PlayerListSelect in the row makes the choice.
/// </summary>
public class PlayerListDisplay : MonoBehaviour
{
	public static int cardButtonNumber;

	public int buttonNumber;
	public Transform playerList;

	void Clicked()
	{
		ILineUpService lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
		if (!lineUpService.GetSlotStatusIsUnLock(buttonNumber))
		{
			return;
		}
		cardButtonNumber = buttonNumber;

		for (int i = playerList.childCount - 1; i > 0; i--)
		{
			GameObject old = playerList.GetChild(i).gameObject;
			old.transform.parent = null;
			Destroy(old);
		}
		int slotCardId = lineUpService.GetLineUp()[cardButtonNumber];
		List<Card> cards = new List<Card>(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
		int slotCardIndex = cards.FindIndex(card => card.id == slotCardId);
		if (slotCardIndex > 0)
		{
			Card slotCard = cards[slotCardIndex];
			cards.RemoveAt(slotCardIndex);
			cards.Insert(0, slotCard);
		}
		GameObject template = playerList.GetChild(0).gameObject;
		foreach (Card card in cards)
		{
			GameObject row = (GameObject)Instantiate(template);
			row.name = card.id == slotCardId ? "CurrentSlotRow" : card.id.ToString();
			row.transform.parent = playerList;
			row.transform.localScale = Vector3.one;
			row.SetActive(true);
			row.transform.GetChild(0).name = card.id.ToString();
			row.transform.GetChild(0).GetComponent<CardSelfControl>().CardSelfRenewal(card,
				lineUpService.isInLineup(card.id) ? CardStatus.NORMAL_TEAM : CardStatus.NORMAL);
		}
		playerList.GetComponent<UIGrid>().repositionNow = true;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TEAM_LIST_SHOW);
	}
}
