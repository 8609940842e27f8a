/*
 * Holds one diamond pack: its display name, icon sprite name, price and diamond value.
 */
using UnityEngine;


public class MarketDiamondData
{
    public string name;
    public string icon;
    public int price;
    public int value;

    public MarketDiamondData(string _name, string _icon, int _price, int _value)
    {
        name = _name;
        icon = _icon;
        price = _price;
        value = _value;
    }
}
