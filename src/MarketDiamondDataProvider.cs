/*
 * Loads diamond packs from the MarketDiamondDataTest text resource on the first call and caches
 * them in a static list that later calls reuse.
 */
using System;
using System.Collections;
using UnityEngine;


public class MarketDiamondDataProvider : MonoBehaviour
{

    static ArrayList arrayList;
    public static ArrayList GetMarketDiamondlistDatas() 
    {
        if (arrayList == null)
        {
            arrayList = new ArrayList();

            TextAsset txtAsset = (TextAsset)Resources.Load("MarketDiamondDataTest");
            string[] dataStr = txtAsset.text.Split(new char[] { '\n' });



            // Reads exactly the first six lines; each needs at least four space- or tab-separated
            // fields with integer price and value, or parsing throws.
            for (int i = 0; i < 6; i++)
            {
                string[] aStr = dataStr[i].Split(new char[] { '\t',' ' });
                aStr = DeleteStringBlank.DeleteBlank(aStr);

				MarketDiamondData mdData = new MarketDiamondData( aStr[0], aStr[1], int.Parse(aStr[2]), int.Parse(aStr[3]));

                arrayList.Add(mdData);

            
            }
        }

        return arrayList;
	}
	// Use this for initialization
	void Start ()

    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
