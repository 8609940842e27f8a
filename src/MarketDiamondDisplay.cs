/*
 * Builds the diamond shop list at start by creating a copy of the UI/MarketDiamond prefab for each
 * provider entry, filling its name, icon, price and value widgets, and placing it under this
 * object's UIGrid.
 */
using UnityEngine;
using System.Collections;

public class MarketDiamondDisplay : MonoBehaviour
{

    
	void Start ()
    {
        Debug.LogError("aaaaaaaaaa");
        IList list = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
        for (int i = 0; i < list.Count;i++)
        {
            MarketDiamondData mcData = list[i] as MarketDiamondData;
            GameObject ggg = (GameObject)Instantiate(Resources.Load("UI/MarketDiamond"));

            GameObject _diamondName = ggg.transform.Find("DiamondName").gameObject;
            GameObject _diamondIcon = ggg.transform.Find("DiamondIcon").gameObject;
            GameObject _diamondPrice = ggg.transform.Find("DiamondPrice").gameObject;
            GameObject _diamondValue = ggg.transform.Find("DiamondValue").gameObject;


            UILabel name = _diamondName.GetComponent<UILabel>();
            name.text =mcData.name;

            UISprite icon = _diamondIcon.GetComponent<UISprite>();
            icon.spriteName=mcData.icon;

            UILabel price= _diamondPrice.GetComponent<UILabel>();
            price.text = mcData.price.ToString();

            UILabel value = _diamondValue.GetComponent<UILabel>();
            // The value is shown with a prefix, e.g. 1680 becomes "X  1680".
            value.text = "X  "+mcData.value;

            // MarketDiamondBuy parses its parent's object name as this list index, so the name
            // must stay numeric.
            ggg.gameObject.name = i.ToString();
            ggg.transform.parent = this.transform;
            ggg.transform.localScale = new Vector3(1,1,1);
            ggg.transform.localPosition = Vector3.zero;
            UIGrid grid = this.gameObject.GetComponent<UIGrid>();
            // Asks for a grid re-layout after each child is added, so the items are arranged
            // instead of stacked at the zero local position.
            grid.repositionNow = true;


        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
