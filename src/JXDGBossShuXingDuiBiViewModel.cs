/*
 * Fills an attribute comparison panel. For each of four attribute types, it builds a lookup key by
 * passing the enum name through FaLaoHuHang.JiaFaLao, fetches the player's current level entry and
 * decodes its NowLevelValue. Each value goes to the view paired with the matching decoded boss
 * stat: ATK with BossHp, PoJia with BossHuJia, MinZhong with BossShanBi, and LuckyAttack with
 * BossLucky.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGShuXingUiView))]
public class JXDGBossShuXingDuiBiViewModel : ViewModeBase<JXDGShuXingUiView>
{
    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Boss config is fetched once and reused for every comparison below.
        JXDGBossData curData = curJXDGDataLoginManager.GetCurBossConfigData();

        int KillMonsterAtk = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.ATK.ToString())).NowLevelValue);
        int KillMonsterPoFang = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.PoJia.ToString())).NowLevelValue);
        int KillMonsterMingZhong = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.MinZhong.ToString())).NowLevelValue);
        int KillMonsterXingyun = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.LuckyAttack.ToString())).NowLevelValue);

        mUIView.AtkToBloodDuiBi(KillMonsterAtk, FaLaoHuHang.JieFaLaoZheng(curData.BossHp));
        mUIView.PoJiaToHuJiaDuiBi(KillMonsterPoFang, FaLaoHuHang.JieFaLaoZheng(curData.BossHuJia));
        mUIView.MZToSBDuiBi(KillMonsterMingZhong, FaLaoHuHang.JieFaLaoZheng(curData.BossShanBi));
        mUIView.XYToXYDuiBi(KillMonsterXingyun, FaLaoHuHang.JieFaLaoZheng(curData.BossLucky));
        // Tips show only while the decoded boss level is 50 or below; level 50 shows them and
        // level 51 hides them.
        mUIView.SetTipsShow(FaLaoHuHang.JieFaLaoZheng(curData.BossLevel) <= 50);
    }
}
