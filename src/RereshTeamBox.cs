/*
 * Builds the three-slot team strip on the push map screen and writes the map grade as two digit
 * labels in a sibling panel. Start sets teamController first, because RefreshTeamBoxPushMap reads
 * every label and container through it. The refresh shows the score multiplier, starts a
 * two-second particle coroutine when the service flags the multiplier as changed, clears old card
 * clones and builds one display card per filled slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RereshTeamBox : MonoBehaviour {

	private GameObject teamController;
	
	/// <summary>
	/// Local position of slot 0; slot i sits teamIntervalX further right, so slots land at x = -77,
	/// 0 and 77.
	/// </summary>
	Vector3 teamInitialPosition = new Vector3(-77.0f, 0.00f, 0.00f);

	float teamIntervalX = 77.0f;
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_PUSH_MAP_REFRESH_TEAMBOX);
		teamController = transform.GetChild(0).gameObject;
		RefreshTeamBoxPushMap();
		int tempLevelGrade=0;
		
		// The grade comes from a PushMapController at child 14, found through a fixed scene path
		// when the grandparent has this name and through the great-grandparent otherwise.
		if(transform.parent.parent.gameObject.name== "ToolPagePushMap_ok_really")
			tempLevelGrade = GameObject.Find("MainUIRoot-Level1").transform.GetChild(0).GetChild(0).GetChild(14).GetComponent<PushMapController>().GetPushMapGrade();
		else
			tempLevelGrade = transform.parent.parent.parent.GetChild(14).GetComponent<PushMapController>().GetPushMapGrade();
		// Splits the grade into two labels: child 2 takes the ones digit and child 3 the tens
		// digit, so 7 shows as 0 and 7, and 27 as 2 and 7.
		if(tempLevelGrade<10)
		{
		  transform.parent.GetChild(2).GetChild(3).GetChild(2).GetComponent<UILabel>().text = "" + tempLevelGrade;
		  transform.parent.GetChild(2).GetChild(3).GetChild(3).GetComponent<UILabel>().text =  "" + 0;
		}
		else
		{
		  transform.parent.GetChild(2).GetChild(3).GetChild(2).GetComponent<UILabel>().text = tempLevelGrade.ToString()[1].ToString();
		  transform.parent.GetChild(2).GetChild(3).GetChild(3).GetComponent<UILabel>().text =  tempLevelGrade.ToString()[0].ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	
	void RefreshTeamBoxPushMap()
	{

		GameObject teamContent = teamController.transform.GetChild(1).GetChild(0).gameObject;
		GameObject lockAndUnLock = teamController.transform.GetChild(1).GetChild(1).gameObject;

		// The change flag is read before the current multiplier is stored as the last one; f1
		// formatting shows 2 as 2.0.
		bool multiplierTagIsChange = ServiceFactory.SharedFactory.GetUserInfoService().GetScoreMultiplierIsChange();
	
		float multiplier = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier(false);
      
		ServiceFactory.SharedFactory.GetUserInfoService().SetLastScoreMultiplier(multiplier);
		teamController.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = multiplier.ToString("f1");
		if(multiplierTagIsChange)
		{
		   StartCoroutine(OpenTexiao());
		}
		
		
		// Destroy is deferred to the end of the frame, so indexing up to the child count still
		// reaches every old card.
		for(int i=0;i<teamContent.transform.childCount;i++)
		{
			Destroy(teamContent.transform.GetChild(i).gameObject);
		}
		
		
		
		int[] lineUpData = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		for(int i=0;i<3;i++)
		{
			bool slotIsLockStauts = ServiceFactory.SharedFactory.GetLineUpService().GetSlotStatusIsUnLock(i);
			lockAndUnLock.transform.GetChild(i).GetChild(0).gameObject.SetActive(slotIsLockStauts);
			lockAndUnLock.transform.GetChild(i).GetChild(1).gameObject.SetActive(!slotIsLockStauts);
			// A line-up entry of -1 leaves its slot empty; other values are card ids passed to the
			// card service.
			if(lineUpData[i]!=-1)
			{
			//是一张真正的卡片
				GameObject teamCard = (GameObject)Instantiate(Resources.Load("UI/Player/PlayerCard"));
				teamCard.name = i.ToString();
				teamCard.transform.parent = teamContent.transform;
				teamCard.transform.localPosition = new Vector3(teamInitialPosition.x+i*teamIntervalX,teamInitialPosition.y,teamInitialPosition.z);
				teamCard.transform.localScale = new Vector3(0.56f,0.56f,0.56f);
				// Stripping the button, collider and drag components leaves the card for display
				// only.
				Destroy(teamCard.transform.GetComponent<MyButton>());
				Destroy(teamCard.transform.GetComponent<tk2dUIItem>());
				Destroy(teamCard.transform.GetComponent<BoxCollider>());
				Destroy(teamCard.transform.GetComponent<UIDragScrollView>());
				teamCard.transform.GetComponent<CardSelfControl>().CardSelfRenewal(ServiceFactory.SharedFactory.GetCardService().GetCard(lineUpData[i]),CardStatus.NORMAL);
				
			}
		}
		
		
	}
	
	IEnumerator OpenTexiao()
	{
		GameObject renwushutexiao = (GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		renwushutexiao.transform.parent = teamController.transform.GetChild(0).transform;
		renwushutexiao.transform.localScale = Vector3.one;
		renwushutexiao.transform.localPosition = new Vector3(0.5f,-43.4229f,-1400);
		yield return new WaitForSeconds(2.0f);
		Destroy(renwushutexiao);
	}
	
}
