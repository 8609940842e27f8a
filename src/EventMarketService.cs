/*
 * Parses the ExchangeList JSON once into a static shared by all instances and turns it into fresh
 * goods entries on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EventMarketService: IEventMarketService
{

    static JsonData jdItems;

    public List<EventMarketGood> eventMarketGoodsList;//活动商店获取的兑换列表

    public List<EventMarketGood> GetExchangeItems()
    {

        bool isAssetBundle = false;

		// The text is parsed only on the first call, and with isAssetBundle false it comes from
		// Resources.
		if (jdItems == null) {

			string str;

			if (isAssetBundle) {

				str = AssetBundelPool.Instance ().GetAssetBundleWithName ("ExchangeList");

			} else {

				TextAsset binAsset = (TextAsset)Resources.Load ("ExchangeList");

				str = binAsset.ToString ();

			}

			jdItems = JsonMapper.ToObject (str.ToString ());

		}
		// Rebuilt on each call, replacing the public field.
		eventMarketGoodsList = new List<EventMarketGood> ();


        for (int i = 0; i < jdItems.Count; i++)//获取活动商店里的兑换列表
        {

            EventMarketGood eventMarketGood = new EventMarketGood();
            eventMarketGood.type = jdItems[i]["type"].ToString();
            // The price is read from the key "pirce", so the data must use that spelling.
            eventMarketGood.price = int.Parse(jdItems[i]["pirce"].ToString());
            eventMarketGoodsList.Add(eventMarketGood);
        }

        return eventMarketGoodsList;

    }



}



public class EventMarketGood
{

    public string type;

    public int price;

}
