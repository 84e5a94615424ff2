/*
 * Holds coin and diamond totals as strings, both set through the constructor.
 */
using UnityEngine;

public class PlayerInfo
{
    public string totalCoin;
    public string totalDiamond;

    public PlayerInfo(string _totalCoin,string _totalDiamond)
    {
        this.totalCoin = _totalCoin;
        this.totalDiamond = _totalDiamond;
    }
}
