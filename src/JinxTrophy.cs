/*
 * TrophyData holds reward amounts as strings. Each amount starts as the JiaFaLao result of 0, and
 * the chest entries start as an empty list. TrophyTreasureChestManager declares no members.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class TrophyData
{
  public string coinCount;
  public string diamondCount;
  public string YuRenCount;
  public string HushiChestCount;
  public string HuoWenBi;
  public string HuoDongCoin;
  public string HuoDongCoin2;
  public string HuoDongChestCount;
  public string DuiHuanEventChestCount;
  /// <summary>
  /// Starts as an empty list on every new instance; the constructor does not touch it.
  /// </summary>
  public IList<string> trophyTreasureChest = new List<string>();

  public TrophyData()
  {
    this.coinCount = 0.JiaFaLao();
    this.diamondCount = 0.JiaFaLao();
    this.YuRenCount = 0.JiaFaLao();
    this.HushiChestCount = 0.JiaFaLao();
    this.DuiHuanEventChestCount = 0.JiaFaLao();
    this.HuoWenBi = 0.JiaFaLao();
    this.HuoDongCoin = 0.JiaFaLao();
    this.HuoDongCoin2 = 0.JiaFaLao();
    this.HuoDongChestCount = 0.JiaFaLao();
  }
}


public class TrophyTreasureChestManager : MonoBehaviour
{
}
