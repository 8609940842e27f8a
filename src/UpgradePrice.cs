/*
 * Shows the cost of feeding the currently selected cards, summed from each card's top star and
 * level.
 */
using UnityEngine;

public class UpgradePrice : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_UPGRADE_PRICE);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshUpgradePrice()
	{
		// With nothing selected, the first label shows 0 and the second shows a prompt; otherwise
		// the second label is blanked.
		if(GeneralControler.selectCards.Count == 0)
		{
			transform.GetChild(0).GetComponent<UILabel>().text = "0";
			transform.GetChild(1).GetComponent<UILabel>().text = "请选择材料";

		}else
		{
			int totallCost = 0;

			for(int i=0;i<GeneralControler.selectCards.Count;i++)
			{
				totallCost += ServiceFactory.SharedFactory.GetGameDataService().GetCostOfFeedCard(GeneralControler.selectCards[i].topStar,GeneralControler.selectCards[i].level);
			}
			transform.GetChild(0).GetComponent<UILabel>().text = totallCost.ToString();
			transform.GetChild(1).GetComponent<UILabel>().text = " ";
		}


	}
}
