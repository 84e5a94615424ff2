/*
 * Wrap-content list for the player's owned materials. OnRefreshItem hands each recycled GameObject
 * to RestSXSuiPianItem with its index negated.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 负责显示自己拥有的材料（遍历自己背包中的材料列表）
/// </summary>
public class FenJieOwerListManager : UIWrapContent
{
    /// <summary>
    /// Each read asks the service again and gets a freshly built list, so the result always
    /// reflects the current owned dictionary.
    /// </summary>
    private List<GoodsBaseData> ListSXSuiPian => JinxServiceFactory.SharedJinxServiceFactory().GetFenJieSJService().GetOwerFenJieList();

    private Dictionary<string,FenJieXinPianItemViewModel> DicOwerShowFenjieItem;
    private Dictionary<string, FenJieXinPianItemViewModel> DicChooseFenJieItem;

    protected override void Start()
    {
        base.Start();
    }

    public void OnRefreshItem(GameObject go,int realIndex)
    {
        // The sign flip turns a realIndex of -3 into 3.
        RestSXSuiPianItem(go,-realIndex);
    }

    private void RestSXSuiPianItem(GameObject go,int realIndex)
    {
    }
}
