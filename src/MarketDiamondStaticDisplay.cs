/*
 * Writes diamond pack price and value into pre-placed children at start: child i of this transform
 * takes list entry i, and the first and second children of its first child hold the price and
 * value labels.
 */
using UnityEngine;
using System.Collections;

public class MarketDiamondStaticDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		IList list = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
        
        for (int i = 0; i < list.Count; i++)
        {
            MarketDiamondData mcData = list[i] as MarketDiamondData;
        
            // This object needs at least as many children as the provider returns entries, which
            // is six with the current loader.
            GameObject diamonLogo = transform.GetChild(i).gameObject;

            GameObject diamondPrice = diamonLogo.transform.GetChild(0).GetChild(0).gameObject;
            GameObject diamondValue = diamonLogo.transform.GetChild(0).GetChild(1).gameObject;

            UILabel labelPrice = diamondPrice.GetComponent<UILabel>();
            labelPrice.text = mcData.price.ToString();

            UILabel labelValue = diamondValue.GetComponent<UILabel>();
            string valueStr=string.Empty+mcData.value;
            labelValue.text =valueStr;  
        
        }

        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
