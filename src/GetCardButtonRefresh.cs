/*
 * Sets the get-card button's badges. A positive daily offset for free coin cards or a positive
 * countdown for free diamond cards shows the new-chance badge. Otherwise a count badge shows the
 * summed free coin and diamond card counts.
 */
using UnityEngine;

public class GetCardButtonRefresh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GET_CARD_BUTTON_REFRESH);
		
		newChance=transform.GetChild(5).gameObject;
		freeCount=transform.GetChild(6).gameObject;

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshGetCardButton()
	{

		bool b1=ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(MarketCardController.FREE_COIN_CARD_DAILY_SEND_KEY)>0;
		bool b2=ServiceFactory.SharedFactory.GetTimeService().GetCountDownAmount(MarketCardController.FREE_DIAMOND_CARD_DAILY_SEND_KEY)>0;
		
		bool bl=(b1||b2);//true代表可以抽卡  false代表不能
		
		int i1=ServiceFactory.SharedFactory.GetUserInfoService().GetFreeCoinCardCount();
		int i2=ServiceFactory.SharedFactory.GetUserInfoService().GetFreeDiamondCardCount();
		
		
		int sum=i1+i2;
		// The text is written before branching and is replaced by "..." when the sum passes 99.
		freeCount.transform.GetChild(0).GetComponent<UILabel>().text=sum.ToString();
		
		if (bl) {
			newChance.SetActive(true);
			// The new-chance badge takes priority, so the count stays hidden even when the sum is
			// positive.
			freeCount.SetActive(false);
		}else{
			
			newChance.SetActive(false);
			if (sum>0) {
				
				freeCount.SetActive(true);
				// E.g. a sum of 120 shows "..." at y 6.74, while a sum of 5 shows "5" at y 1.8.
				if (sum>99) {//大于99次免费的用... 并且要调整位置 不然不好看

					freeCount.transform.GetChild(0).GetComponent<UILabel>().text="...";
					freeCount.transform.GetChild(0).localPosition=new Vector3(freeCount.transform.GetChild(0).localPosition.x,6.74f,freeCount.transform.GetChild(0).localPosition.z);
				}else{


					freeCount.transform.GetChild(0).localPosition=new Vector3(freeCount.transform.GetChild(0).localPosition.x,1.8f,freeCount.transform.GetChild(0).localPosition.z);
				}
				
			}else{
				freeCount.SetActive(false);
			}
			
		}
	}

	GameObject newChance;
	GameObject freeCount;


}
