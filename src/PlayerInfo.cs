/*
 * Holds a player's coin and diamond totals as strings, set by the constructor.
 */
using UnityEngine;

public class PlayerInfo{
    public string totalCoin;
    public string totalDiamond;
    
    public PlayerInfo(string _totalCoin, string  _totalDiamond) {
        totalCoin = _totalCoin;
        totalDiamond = _totalDiamond;
    }
}
