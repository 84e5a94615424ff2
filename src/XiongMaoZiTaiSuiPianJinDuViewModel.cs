/*
 * Shows a ZiTai name and owned fragment count for one ShanZhiZiTaiConfig. InitData sets the
 * localized goods name before base setup; GetRealCount supplies the count.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 熊猫限时活动，猫娘子台碎片进度
/// </summary>
[RequireComponent(typeof(UIJinDuTiaoView))]
public class XiongMaoZiTaiSuiPianJinDuViewModel : XiongMaoSuiPianJinDuViewModelBase<ShanZhiZiTaiConfig>
{
    [SerializeField]
    private UILabel labZiTaiName;

    public override bool InitData(ShanZhiZiTaiConfig data)
    {
        GoodsInfo goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(data.ZiTaiId);
        labZiTaiName.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName));
        return base.InitData(data);
    }

    
    protected override int GetRealCount(string UserID)
    {
        // Every occurrence of UserID is removed from the transformed string before parsing the
        // remainder.
        return IntTool.Parse(dataManager.GetOwnShanZhiPoseSuiPianCount(curData).JieFaLaoZi().Replace(UserID, ""));
    }
}
