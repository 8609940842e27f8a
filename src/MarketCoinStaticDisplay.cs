/*
 * Fills pre-built child objects with coin list data at start: the i-th child of this transform
 * gets the i-th list entry, and the two labels under that child's first child show its price and
 * value.
 */
using UnityEngine;
using System.Collections;

public class MarketCoinStaticDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		IList list = MarketCoinDataProvider.GetMarketCoinlistDatas();
        
        for (int i = 0; i < list.Count; i++)
        {
            MarketCoinData mcData = list[i] as MarketCoinData;
        
            
            

            // There must be a child for each list entry, because GetChild throws when the index is
            // past the last child.
            GameObject coinLogo = transform.GetChild(i).gameObject;
     
            GameObject coinPrice = coinLogo.transform.GetChild(0).GetChild(0).gameObject;
            GameObject coinValue = coinLogo.transform.GetChild(0).GetChild(1).gameObject;

            UILabel labelPrice = coinPrice.GetComponent<UILabel>();

            labelPrice.text = mcData.price.ToString();
            
            UILabel labelvalue = coinValue.GetComponent<UILabel>();
           string valueStr=string.Empty+mcData.value;

            labelvalue.text =valueStr;  
            
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
