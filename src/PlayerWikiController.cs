/*
 * Reads every card the player owns and maps each card's characterId to one of five key strings,
 * along with its top star.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerWikiController : MonoBehaviour 
{	
	GameObject wikiListContioner;
	string ZHANG_YU_KEY = "ZHANG_YU_KEY";
	string NEMO_KEY = "NEMO_KEY";
	string HE_TUN_KEY = "HE_TUN_KEY";
	string SHA_YU_KEY = "SHA_YU_KEY";
	string HAI_XING_KEY = "HAI_XING_KEY";

	void Start () 
	{
		wikiListContioner = transform.GetChild (0).GetChild (0).GetChild (0).gameObject;
	}

	public void RefreshOwnerData()
	{
		IList<Card> playerCards = new List<Card>();
		playerCards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		
		for (int i = 0; i < playerCards.Count; i++) 
		{
			string characterKey;			
			// Ids 0 to 3 each have their own key; any other id, negative ones included, falls to
			// HAI_XING_KEY.
			if(playerCards[i].characterId == 0)
				characterKey = ZHANG_YU_KEY;			
			else if(playerCards[i].characterId == 1)
				characterKey =  NEMO_KEY;
			else if(playerCards[i].characterId == 2)
				characterKey =  HE_TUN_KEY;
			else if(playerCards[i].characterId == 3)
				characterKey = SHA_YU_KEY;
			else
				characterKey = HAI_XING_KEY;

			int maxStar = playerCards[i].topStar;
		}
	}

	public void RefreshWikiPage()
	{

	}
}
