using UnityEngine;
using System.Collections;
/// <summary>
/// One row of the coin pack table: display name, sprite name, diamond price and coins granted.
/// </summary>
public class MarketCoinData
{

    public string name;
    public string icon;
    public int price;
    public int value;


    public MarketCoinData(string _name, string _icon, int _price, int _value)
    {
        name = _name;
        icon = _icon;
        price = _price;
        value = _value;
    }
}
public class MarketCoinDataProvider : MonoBehaviour
{
    static ArrayList arrayList;
    /// <summary>
    /// Parses the bundled table once and caches it. Each line is split on tabs or spaces and blanks
    /// are removed; empty lines are skipped, and a line with fewer than four fields throws.
    /// </summary>
    public static ArrayList GetMarketCoinlistDatas()
    {
        if (arrayList == null)
        {
            arrayList = new ArrayList();
            TextAsset textAsset;
            textAsset = (TextAsset)Resources.Load("MarketCoinDataTest");
            string[] _data;
            _data = textAsset.text.Split('\n');
            for (int i = 0; i < _data.Length; i++)
            {
                string[] _da;
                _da = _data[i].Split('\t', ' ');

                _da = DeleteStringBlank.DeleteBlank(_da);
                if (_da.Length == 0)
                    continue;

                MarketCoinData marketCoin = new MarketCoinData(_da[0], _da[1], int.Parse(_da[2]), int.Parse(_da[3]));
                arrayList.Add(marketCoin);
            }
        }

        return arrayList;
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
