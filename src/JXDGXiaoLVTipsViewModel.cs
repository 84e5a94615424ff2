/*
 * Shows the idle efficiency from the data manager as a per-hour label, for example 120 gives "120
 * / 1h".
 */
using BrireRel;
using UnityEngine;

public class JXDGXiaoLVTipsViewModel : ViewModeBase<UILabelView>
{
    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        int xiaoLV = curJXDGDataLoginManager.GetGuaJiXiaoLV();
        mUIView.SetText($"{xiaoLV} / 1h");
    }

}
