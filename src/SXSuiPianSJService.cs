/*
 * Keeps a dictionary of the fragments the player owns, keyed by fragment ID, with each count held
 * as a string. Inite builds it from the configured fragments, keeping only those whose decoded
 * count is positive. JiwaShengXCLShu writes a change through the goods service and then updates,
 * adds or removes the entry so that it matches the returned count. GetOwerFenJieList exposes the
 * current entries as a new list.
 */
using System.Collections.Generic;
using Core.Kernel.Cipher;
using UnityEngine;

public class SXSuiPianSJService
{
    /// <summary>
    /// 玩家拥有的碎片
    /// </summary>
    private Dictionary<string, GoodsBaseData> DicSuiPianOwerData = new Dictionary<string, GoodsBaseData>();

    public void Inite()
    {
        // Entries are inserted with Dictionary.Add, so a second call throws ArgumentException for
        // any ID that is already present.
        IniteSuiPianOwerDatas();
    }

    void IniteSuiPianOwerDatas()
	{
        foreach (var item in SXSuiPianConfigService.GetSXSuiPianConfigAllDatas())
        {
            string num = GetYouSXShuCLLiang(item.Value.SXSuiPianID);
            // Fragments with a zero or negative count are left out of the dictionary.
            if ( FaLaoHuHang.JieFaLaoZheng(num)>0)
            {
                GoodsBaseData newSaveData = new GoodsBaseData()
                {
                    GoodsID = item.Value.SXSuiPianID,
                    GoodsCount = num
                };
                //放入背包列表
                DicSuiPianOwerData.Add(item.Value.SXSuiPianID, newSaveData);
            }

        }
    }
    public string GetYouSXShuCLLiang(string SxCLGIDMI)
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetSunnyHaoService().GetYouGoodsShuLiang(SxCLGIDMI);
    }

    public void JiwaShengXCLShu(string SxCLGIDMI, string you)
    {
        string myNewYou = JinxServiceFactory.SharedJinxServiceFactory().GetSunnyHaoService().JiwaYouGoodsShuLiang(SxCLGIDMI, you);
        // The dictionary follows the count the goods service returns after the change, not the
        // requested amount.
        if (FaLaoHuHang.JieFaLaoZheng(myNewYou) > 0)
        {
            if(DicSuiPianOwerData.TryGetValue(SxCLGIDMI, out var temp))
            {
                temp.GoodsCount = myNewYou;
            }
            else
            {
                GoodsBaseData newSaveData = new GoodsBaseData()
                {
                    GoodsID = SxCLGIDMI,
                    GoodsCount = myNewYou
                };
                //放入背包列表
                DicSuiPianOwerData.Add(SxCLGIDMI, newSaveData);
            }
        }
        else
        {
            // A count at or below zero removes the entry; Remove does nothing if the ID was not
            // present.
            DicSuiPianOwerData.Remove(SxCLGIDMI);
        }
    }

    public List<GoodsBaseData> GetOwerFenJieList()
	{
        // Each call builds a new list, so adding to or removing from the result does not change
        // the dictionary.
        return new List<GoodsBaseData>(DicSuiPianOwerData.Values);
    }

    public SXSuiPianConfigData GetZBFenJieData( string PinJieMi)
    {
        return SXSuiPianConfigService.GetZBFenJieData(PinJieMi);
    }
}
