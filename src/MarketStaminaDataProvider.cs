/*
 * Loads the stamina offers once from the MarketWaterDataTest text resource and caches them
 * statically as rows of name, icon, price and value.
 */
using UnityEngine;
using System.Collections;


public class MarketStaminaData
{
	public System.String name;
	public System.String icon;
	public System.Int32 price;
	public System.Int32 value;


	public MarketStaminaData(System.String _name, System.String _icon, System.Int32 _price, System.Int32 _value)
	{
		this.name = _name;
		this.icon = _icon;
		this.price = _price;
		this.value = _value;
	}

}

public class MarketStaminaDataProvider : MonoBehaviour
{
	
	private static System.Collections.ArrayList arrayList;


	public static System.Collections.ArrayList GetMarketStaminalistDatas()
	{
		if (null == arrayList)
		{
			arrayList = new System.Collections.ArrayList();
			
			TextAsset datafile =  (TextAsset)Resources.Load ("MarketWaterDataTest");
			string[] lines = datafile.text.Split ('\n');
			
			// Exactly the first 6 lines are read, each split on tabs and spaces with blanks
			// removed. Fewer lines or a missing column throws, and a non-numeric price or value
			// fails int.Parse.
			for (int i = 0; i < 6; i++)
			{
				string[] words = lines[i].Split('\t',' ');
				words = DeleteStringBlank.DeleteBlank(words);
				MarketStaminaData data = new MarketStaminaData(words[0],words[1],int.Parse(words[2]),int.Parse(words[3]));
				arrayList.Add(data);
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
