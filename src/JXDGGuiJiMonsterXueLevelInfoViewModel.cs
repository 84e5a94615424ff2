/*
 * Gives the shared blood-bar base the decoded remaining HP of the idle monster, measured against
 * the base's MaxBlood.
 */
using UnityEngine;
[RequireComponent(typeof(JXDGMonsterXueLevelInfoView))]
public class JXDGGuiJiMonsterXueLevelInfoViewModel : JXDGMonsterXueLevelInfoBaseViewModel
{
    public override  void RefreshMonsterBlood()
    {
        mUIView.SetMonsterXueLiang( FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGuaJiGuaiLeftHP()), MaxBlood);
    }
}
