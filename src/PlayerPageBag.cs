using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card bag of the player page, on its scroll view. Child 0 is the "wrapContainer" (UIWrapContent),
/// whose rows hold the card widgets; the owned cards fill them in order, one per widget. A widget is
/// named by its card's id, or NOT_USED_KEY and hidden when no card is left for it. The status of every
/// card is kept here, so a card scrolled out of view shows its status again when its row comes back.
/// Child 1 of the page holds the evolution list: the cards that can feed the default card's evolution.
/// </summary>
public class PlayerPageBag : MonoBehaviour
{
	public static string NOT_USED_KEY = "NOT_USED";
	public static string UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY = "UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY";
	public static Dictionary<int, GameObject> IdToGameObject = new Dictionary<int, GameObject>();
	private static Dictionary<int, CardStatus> cardHolderStatus = new Dictionary<int, CardStatus>();

	private IList<Card> bagCards = new List<Card>();
	private UIWrapContent wrapContainer;

	void Awake()
	{
		wrapContainer = transform.GetChild(0).GetComponent<UIWrapContent>();
		wrapContainer.onInitializeItem = BindRow;
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_EVOLUTION_GAG);
	}

	/// <summary>
	/// Each opening of the page starts from the plain bag: team cards marked, the default card selected.
	/// </summary>
	void OnEnable()
	{
		IdToGameObject.Clear();
		cardHolderStatus.Clear();
		RefreshUpdatepageBag();
		Card defaultCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		ChangeCardStatus(defaultCard.id, ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCard.id) ? CardStatus.NORMAL_TEAM_SELECTED : CardStatus.NORMAL_SELECTED);
		GeneralControler.lastSelectCardID = defaultCard.id;
	}

	public static void SetCardHolderStatus(int cardId, CardStatus cardStatus)
	{
		cardHolderStatus[cardId] = cardStatus;
	}

	public static void SetAllCardHolderStatus(CardStatus cardStatus)
	{
		foreach (int id in new List<int>(cardHolderStatus.Keys))
		{
			cardHolderStatus[id] = cardStatus;
		}
	}

	/// <summary>
	/// Stores the status and redraws the card's widget when it is in view.
	/// </summary>
	public static void ChangeCardStatus(int cardId, CardStatus cardStatus)
	{
		cardHolderStatus[cardId] = cardStatus;
		if (IdToGameObject.ContainsKey(cardId))
		{
			IdToGameObject[cardId].GetComponent<CardSelfControl>().CardSelfRenewal(cardId, cardStatus);
		}
	}

	/// <summary>
	/// Reads the owned cards again; cards new to the bag start as plain or team cards, the others keep
	/// their status.
	/// </summary>
	public void RefreshUpdatepageBag()
	{
		bagCards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		Dictionary<int, CardStatus> kept = new Dictionary<int, CardStatus>();
		foreach (Card card in bagCards)
		{
			CardStatus status;
			if (!cardHolderStatus.TryGetValue(card.id, out status))
			{
				status = ServiceFactory.SharedFactory.GetLineUpService().isInLineup(card.id) ? CardStatus.NORMAL_TEAM : CardStatus.NORMAL;
			}
			kept[card.id] = status;
		}
		cardHolderStatus = kept;
		for (int i = 0; i < wrapContainer.transform.childCount; i++)
		{
			Transform row = wrapContainer.transform.GetChild(i);
			BindRow(row.gameObject, i, Mathf.RoundToInt(row.localPosition.y / wrapContainer.itemSize));
		}
	}

	public void RefreshUpdatepageBagInDefaultCard(Notification notif)
	{
		StartCoroutine(SelectDefaultCard((float)notif.data[UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY]));
	}

	/// <summary>
	/// After the upgrade or evolution has played, the default card is the selected one again.
	/// </summary>
	IEnumerator SelectDefaultCard(float delay)
	{
		yield return new WaitForSeconds(delay);
		Card defaultCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		ChangeCardStatus(defaultCard.id, ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCard.id) ? CardStatus.NORMAL_TEAM_SELECTED : CardStatus.NORMAL_SELECTED);
		GeneralControler.lastSelectCardID = defaultCard.id;
	}

	/// <summary>
	/// Evolution mode hides the bag and lists, ready to be chosen, the cards of the default card's
	/// character that may feed it.
	/// </summary>
	public void RefreshEvolutionBag()
	{
		Transform evolutionPanel = transform.parent.GetChild(1);
		Transform evolutionList = evolutionPanel.GetChild(0).GetChild(0);
		transform.GetChild(0).gameObject.SetActive(false);
		evolutionList.gameObject.SetActive(true);
		evolutionPanel.GetChild(1).gameObject.SetActive(true);
		for (int i = 0; i < evolutionList.childCount; i++)
		{
			Destroy(evolutionList.GetChild(i).gameObject);
		}
		evolutionList.DetachChildren();

		Card defaultCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		IList<int> feedCardIds = ServiceFactory.SharedFactory.GetCardService().GetEvolutionCardIds(defaultCard,
			ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCard.id));
		foreach (int id in feedCardIds)
		{
			GameObject card = (GameObject)Instantiate(Resources.Load("UI/Player/PlayerCard"));
			card.name = id.ToString();
			card.transform.parent = evolutionList;
			card.transform.localScale = Vector3.one;
			card.GetComponent<CardSelfControl>().CardSelfRenewal(ServiceFactory.SharedFactory.GetCardService().GetCard(id), CardStatus.UPGRADE_CHOSE_CANCEL);
		}
		evolutionList.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// NGUI counts the rows of a vertical list downwards with negative indices, so row -realIndex holds
	/// the cards from -realIndex times the row length on.
	/// </summary>
	void BindRow(GameObject row, int wrapIndex, int realIndex)
	{
		int perRow = row.transform.childCount;
		for (int i = 0; i < perRow; i++)
		{
			GameObject widget = row.transform.GetChild(i).gameObject;
			int oldId;
			if (int.TryParse(widget.name, out oldId) && IdToGameObject.ContainsKey(oldId) && IdToGameObject[oldId] == widget)
			{
				IdToGameObject.Remove(oldId);
			}
			int index = -realIndex * perRow + i;
			if (index < 0 || index >= bagCards.Count)
			{
				widget.name = NOT_USED_KEY;
				widget.GetComponent<CardSelfControl>().ReSetNotUsedPrefab();
				widget.SetActive(false);
				continue;
			}
			int cardId = bagCards[index].id;
			widget.name = cardId.ToString();
			widget.SetActive(true);
			IdToGameObject[cardId] = widget;
			widget.GetComponent<CardSelfControl>().CardSelfRenewal(cardId, cardHolderStatus[cardId]);
		}
	}
}
