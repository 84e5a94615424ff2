/*
 * Level-up row for the production building: the current level's data is looked up with the stored
 * encoded level, and both current and next values shown are the decoded ShengJiDaDaoValue
 * formatted by IntTool.ToStringEX.
 */
using UnityEngine;

/// <summary>
/// 生产建筑的升级条目：加成是每次生产出的兑换币
/// </summary>
[RequireComponent(typeof(GongChangJianZhuLVUpItemView))]
public class GongChangShengChanJianZhuLVUpItemViewModel : GongChangJianZhuLVUpItemViewModelBase<GongChangJianZhuLVUpItemView, JianZhuBaseData>
{
    protected override JianZhuBaseData CurJianZhuBaseData
    {
        get => CurGongChangData.GetJianZhuData(CurJianZhuType, GetJianZhuJiMiLever);
    }

    protected override void RefreshItemCurLevelInfo()
    {
        JianCurBuffAddCount.Value = IntTool.ToStringEX(FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.ShengJiDaDaoValue));
    }

    protected override void RefreshItemNextLevelInfo()
    {
        // Encodes the decoded level plus one, e.g. level 2 looks up the data stored under the
        // encoded 3.
        var KeyNameNextLevel = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuJiMiLever) + 1);
        var NextLevelData = CurGongChangData.GetJianZhuData(CurJianZhuType, KeyNameNextLevel);
        JianNextLevelBuffAddCount.Value = IntTool.ToStringEX(FaLaoHuHang.JieFaLaoZheng(NextLevelData.ShengJiDaDaoValue));
    }
}
