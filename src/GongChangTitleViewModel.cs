/*
 * Reads three currency values from the current factory-event data service and passes each through
 * FaLaoHuHang.JieFaLaoZheng. It then sends them to the title view, with or without tweening.
 * Reward gains are queued: each queued value shows a "+N" pop-up, at most one every 0.16 seconds.
 * Each pop-up's completion tweens the exchange count to the value the data service currently
 * holds.
 */
using BrireRel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(GongChangTitleView))]
public class GongChangTitleViewModel : ViewModeBase<GongChangTitleView>
{
    private GongChangHDDataService CurGongChangData
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }
    Queue<int> FuLanQiShouHuoQueue = new Queue<int>();
    WaitForSeconds waitNewKouDianItem = new WaitForSeconds(0.16f);


    /// <summary>
    /// True while StartKouDianQueue runs, so further additions only enqueue and do not start a
    /// second coroutine.
    /// </summary>
    bool isOnQueue = false;
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        SetBattleBiCount(false);
        SetShiJianBiCount(false);
        SetDuiHuanBiCount(false);

    }
    /// <summary>
    /// The out value is the decoded exchange count that was sent to the view.
    /// </summary>
    public void RefreshDataTween(out int CuiDuiHuanBiCount)
    {
        SetBattleBiCount(true);
        SetShiJianBiCount(true);
        CuiDuiHuanBiCount = SetDuiHuanBiCount(true);
    }
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    public void AddFuLanQiShouHuoQueue(int addValue)
    {
        // Each of the two sounds is stopped and then played again on every addition.
        mAudioService.StopAudio("SFX_ExpUp");
        mAudioService.PlaytAudio("SFX_ExpUp", 1f, false);
        mAudioService.StopAudio("SFX_GetLvShui");
        mAudioService.PlaytAudio("SFX_GetLvShui", 1f, false);
        FuLanQiShouHuoQueue.Enqueue(addValue);
        if (!isOnQueue)
        {
            isOnQueue = true;
            StartCoroutine("StartKouDianQueue");
        }
    }

    void TweenDuiHuanCount(int addCount)
    {
        // addCount is not used. The label is tweened to the value the data service holds now, not
        // to the old value plus the addition.
        SetDuiHuanBiCount(true);
    }

    IEnumerator StartKouDianQueue()
    {
        while (FuLanQiShouHuoQueue.Count > 0)
        {
            mUIView.ShowJianDian(FuLanQiShouHuoQueue.Dequeue(), TweenDuiHuanCount);
            // Sets the spacing between pop-ups; the one WaitForSeconds instance is reused on every
            // iteration.
            yield return waitNewKouDianItem;
        }
        isOnQueue = false;
    }

    private int SetDuiHuanBiCount(bool isNeedTween)
    {
        int ValueJieFaLaoZhenged = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetDuiHuanCoin());
        mUIView.SetDuiHuanHuobiCountByTween(ValueJieFaLaoZhenged, isNeedTween);
        return ValueJieFaLaoZhenged;
    }

    private void SetBattleBiCount(bool isNeedTween)
    {
        int ValueJieFaLaoZhenged = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangBattleBi());
        mUIView.SetBattleCoinCountByTween(ValueJieFaLaoZhenged, isNeedTween);
    }

    private void SetShiJianBiCount(bool isNeedTween)
    {
        int ValueJieFaLaoZhenged = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangShiJianCoi());
        mUIView.SetJiaSuCoinCountByTween(ValueJieFaLaoZhenged, isNeedTween);
    }

    public void OnCloseEventPage()
    {
        mUIView.OnCloseEventPage();
    }
}
