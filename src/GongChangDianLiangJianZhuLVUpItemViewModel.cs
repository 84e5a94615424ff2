/*
 * Fills the current-level and next-level rows for the battery building, showing the total added
 * DianLiang as a per-battery amount times the battery count. Both overrides unwrap
 * ShengJiDaDaoValue and DianChiKuaiCount with FaLaoHuHang.JieFaLaoZheng before dividing.
 */
using UnityEngine;

[RequireComponent(typeof(GongChangJianZhuLVUpItemView))]
public class GongChangDianLiangJianZhuLVUpItemViewModel : GongChangJianZhuLVUpItemViewModelBase<GongChangJianZhuLVUpItemView, DianChiJianZhuData>
{
    protected override DianChiJianZhuData CurJianZhuBaseData
    {
        get => CurGongChangData.GetCurLevelDianChiJinZhu();
    }

    protected override void RefreshItemCurLevelInfo()
    {
        var CurAddDianLiang = FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.ShengJiDaDaoValue);
        var DianChiCount= FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.DianChiKuaiCount);
        // Integer division drops any remainder, so a total of 250 over 3 batteries shows as "83
        // x3".
        var OneAddDinaLiang = CurAddDianLiang / DianChiCount;
        JianCurBuffAddCount.Value = $"{IntTool.ToStringEX(OneAddDinaLiang)} x{DianChiCount}";
    }
    
    protected override void RefreshItemNextLevelInfo()
    {
        // The next-level data is found by wrapping the unwrapped current level plus one, then
        // reading GetDianChiJinZhu with that key.
        var KeyNameNextLevel = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuJiMiLever) + 1);
        var NextLevelData = CurGongChangData.GetDianChiJinZhu(KeyNameNextLevel);
        var NetxCurAddDianLiang = FaLaoHuHang.JieFaLaoZheng(NextLevelData.ShengJiDaDaoValue);
        var NextDianChiCount= FaLaoHuHang.JieFaLaoZheng(NextLevelData.DianChiKuaiCount);
        var NextOneAddDinaLiang = NetxCurAddDianLiang / NextDianChiCount;
        JianNextLevelBuffAddCount.Value =$"{IntTool.ToStringEX(NextOneAddDinaLiang)} x{NextDianChiCount}";

    }


}
