/*
 * Fever map manager that, on activation, starts the fever countdown from server time to the fever
 * end time and ends fever mode when it expires; pausing the map pauses the countdown too.
 */
using System;
using UnityEngine;

public class XunBaoFeverDiTuManager : XunBaoDiTuManager<MaoMaoFeverStateMachie>
{
    [SerializeField]
    private XunBaoFeverDaoJiShiUIViewModel feverDaoJiShi;
    
    #region Prop Public Function

    public override void ActiveDiTu(Action<Transform> onUpgradeJiNengLevel)
    {
        base.ActiveDiTu(onUpgradeJiNengLevel);
        RefreshFeverDaoJiShi();
    }

    public void RefreshFeverDaoJiShi()
    {
        long curTimestamp = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        // The tick difference is divided by 10,000 ticks per millisecond: 5 s left (50,000,000
        // ticks) gives 5000.
        long endTimestemp = (new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetFeverEndTime())).Ticks - curTimestamp) / (10 * 1000);
        if (endTimestemp <= 0)
        {
            endTimestemp = 0;
        }
        feverDaoJiShi.IniteDaoJiShi(endTimestemp, FeverModeEnd);
        feverDaoJiShi.StartDaoJiShi();
    } 

    private void FeverModeEnd()
    {
        dataManager.FeverModeEnd();
    }

    #endregion

    public override void SetDiTuPause(bool pause)
    {
        base.SetDiTuPause(pause);
        feverDaoJiShi.SetDaoJiShiIsPause(pause);
    }
}
