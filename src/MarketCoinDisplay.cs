/*
 * Builds the coin shop list at Start from the rows parsed by MarketCoinDataProvider. Each row gets
 * an empty holder named by its index, with an instance of the UI/MarketCoin prefab inside. That
 * instance's icon sprite, price label and value label are filled from the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarketCoinDisplay : MonoBehaviour
{

    void Start()
    {
        System.Collections.IList marketCoinData = MarketCoinDataProvider.GetMarketCoinlistDatas();
        for (int i = 0; i < marketCoinData.Count; i++)
        {
            MarketCoinData _thisData = marketCoinData[i] as MarketCoinData;
            // The instance is parented to a holder named by its row index. That name is what lets
            // MarketCoinBuy map it back to a row.
            GameObject rowHolder = new GameObject(i.ToString());
            rowHolder.transform.parent = transform;
            GameObject newmarketCoin = (GameObject)Instantiate(Resources.Load("UI/MarketCoin"));
            newmarketCoin.transform.parent = rowHolder.transform;
            // The prefab must contain children named CoinIcon, CoinPrice and CoinValue.
            // Transform.Find returns null for a missing one, and reading gameObject from that null
            // throws.
            GameObject coinIcon = newmarketCoin.transform.Find("CoinIcon").gameObject;
            GameObject coinPrice = newmarketCoin.transform.Find("CoinPrice").gameObject;
            GameObject coinValue = newmarketCoin.transform.Find("CoinValue").gameObject;
            UISprite _icon = coinIcon.GetComponent<UISprite>();
            _icon.spriteName = _thisData.icon;
            UILabel coinPriceLabel = coinPrice.GetComponent<UILabel>();
            coinPriceLabel.text = _thisData.price.ToString();

            UILabel coinValueLabel = coinValue.GetComponent<UILabel>();
            coinValueLabel.text = "" + _thisData.value;

        }
    }
    void Update()
    {


    }
}
