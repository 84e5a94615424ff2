/*
 * Gives the shared blood-bar base the decoded current boss HP, measured against the base's
 * MaxBlood.
 */
using UnityEngine;

public class JXDGBossXueLevelViewModel : JXDGMonsterXueLevelInfoBaseViewModel
{
    public override void RefreshMonsterBlood()
    {
        mUIView.SetMonsterXueLiang(FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurBossHp()),MaxBlood);
    }
}
