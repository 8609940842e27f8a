/*
 * Shows the stamina count and a row of dots, treating 5 as full. Exactly 5 shows MAX and more than
 * 5 shows the excess as +n. Below 5, a coroutine writes the refill countdown once per second.
 */
using UnityEngine;
using System.Collections;

public class UIStaminaControl : MonoBehaviour {
	int stamina;
	float waterStartPostitionX = -256.5f;
	float waterStartPostitionY = -0.9f;
	float waterInterval = 24f;

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this , NotificationConstant.UI_REFRESH_STAMINA_COUNT , null);
		RefreshStaminaCount();
	}
	
	void Update()
	{
	}

	void RefreshStaminaCount()
	{
		stamina = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
		string staminaCountString = stamina.ToString();
		if( stamina == 5 )
		{
			staminaCountString = "MAX";
			// StopCoroutine by name stops only coroutines that were started by name, which is why
			// GetWaterColdTime is started with a string.
			StopCoroutine("GetWaterColdTime");
			transform.GetChild(0).GetComponent<UILabel>().text = staminaCountString;
		} 
		else if( stamina > 5 )
		{
			staminaCountString = "+" + (stamina - 5);
			StopCoroutine("GetWaterColdTime");
			transform.GetChild(0).GetComponent<UILabel>().text = staminaCountString;
		}
		else if( stamina < 5)
		{
			StartCoroutine("GetWaterColdTime");
		}

		Transform staminaTransformContainer = transform.GetChild(1);
		if( stamina >= 5 && staminaTransformContainer.childCount > 4)
		{
		}
		else 
		{
			// Destroy is deferred to the end of the frame, so childCount stays fixed while this
			// loop runs. DetachChildren then empties the container at once, so the new dots are
			// not mixed with the old ones.
			for (int i = 0; i < staminaTransformContainer.childCount; i++)
			{
				Destroy(staminaTransformContainer.transform.GetChild(i).gameObject);
			}
			staminaTransformContainer.DetachChildren();
			int j = stamina;
			if(j>5)
				j = 5;
			for (int i = 0; i < j ; i++)
			{
				GameObject waterDot = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/WaterDot"));
				waterDot.transform.parent = staminaTransformContainer;
				waterDot.transform.localScale = Vector3.one;
				// Dots are 24 apart starting at x -256.5, so stamina 3 gives x -256.5, -232.5 and
				// -208.5; at most 5 are drawn.
				waterDot.transform.localPosition = new Vector3( waterStartPostitionX + waterInterval * i , waterStartPostitionY , 0);
			}
		}
		
	}
	
	IEnumerator GetWaterColdTime()
	{
		while(true)
		{
			int coldTime = ServiceFactory.SharedFactory.GetTimeService().GetCountDownRemainedDuration(UserInfoService.CD_STRENGTH_KEY);
			// Example: 125 remaining gives 02:05; a negative seconds part is clamped to 0.
			int min = coldTime / 60;
			int second = coldTime % 60;
			if(second<0) second = 0;
			transform.GetChild(0).GetComponent<UILabel>().text = string.Format ("{0:D2}", min) + ":" + string.Format ("{0:D2}", second);
			
			yield return new WaitForSeconds(1);
		}
	}
}
