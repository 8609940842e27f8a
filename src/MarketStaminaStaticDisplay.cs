/*
 * Writes each cached stamina offer into the child at the same index, with its price in the first
 * label and its value in the second. There must be at least as many children as offers.
 */
using UnityEngine;

public class MarketStaminaStaticDisplay : MonoBehaviour
{

	void Start()
	{
		System.Collections.IList datalist = MarketStaminaDataProvider.GetMarketStaminalistDatas();
		
		for (int i = 0; i < datalist.Count; i++)
		{
			MarketStaminaData data = datalist[i] as MarketStaminaData; 
			
			GameObject item = transform.GetChild(i).gameObject;
			GameObject GOCost = item.transform.GetChild(0).GetChild(0).gameObject;
			GameObject GODensity = item.transform.GetChild(0).GetChild(1).gameObject;
			UILabel labelCost = GOCost.GetComponent<UILabel>();
			labelCost.text = data.price.ToString();
			UILabel labelDensity = GODensity.GetComponent<UILabel>();
			labelDensity.text = "" + data.value;
		}
	}
	
	void Update()
	{
	
	}
}
