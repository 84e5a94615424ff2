/*
 * Level-up row for the container building: the current level's data is looked up with the stored
 * encoded level, and both current and next values shown are the decoded ShengJiDaDaoValue
 * formatted by IntTool.ToStringEX.
 */
using UnityEngine;

/// <summary>
/// 容器（池子）建筑的升级条目：加成是待领取兑换币的容量
/// </summary>
[RequireComponent(typeof(GongChangJianZhuLVUpItemView))]
public class GongChangRongQiJianZhuLVUpItemViewModel : GongChangJianZhuLVUpItemViewModelBase<GongChangJianZhuLVUpItemView, JianZhuBaseData>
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
        // Encodes the decoded level plus one, e.g. level 5 looks up the data stored under the
        // encoded 6.
        var KeyNameNextLevel = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuJiMiLever) + 1);
        var NextLevelData = CurGongChangData.GetJianZhuData(CurJianZhuType, KeyNameNextLevel);
        JianNextLevelBuffAddCount.Value = IntTool.ToStringEX(FaLaoHuHang.JieFaLaoZheng(NextLevelData.ShengJiDaDaoValue));
    }
}
