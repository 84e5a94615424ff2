/*
 * Shows a share window: SetShareWindow names the picture, passes the texture to the view and
 * starts CaptureScreenshot, which runs a subclass's ReadShareTexture. btnList clicks go through
 * ClickShareBtn or ClickSaveImage to the callbacks stored by SetCallback. AutoRefreshData
 * refreshes the daily gift and the LeiJi share progress from the statistics service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public abstract class ShareWindowUIViewModel : ViewModeBase<ShareWindowUIView>
{
    [SerializeField] ShareBtnList btnList;
    private Texture2D mSaveTexture2D;
    protected Texture2D mShareTexture2D;
    private Action<ShareWay, string, Texture2D> mOnClickShare;
    private Action<string, Texture2D> mOnClickSaveImage;
    private string PicName;
    protected override void OnInite()
    {
        base.OnInite();
        // With no callbacks set through SetCallback, these handlers do nothing because they use
        // ?.Invoke.
        btnList.InitShareList(ClickSaveImage, ClickShareBtn);
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        RefreshGift();
        RefreshShareLeijiDays();
    }
    public void SetShareWindow(Texture2D texture2D, bool needShowSaveBtn)
    {
        PicName = string.Format("Slash_Girl_{0:yy-MM-dd hh-mm-ss}.png",DateTime.Now);
        mSaveTexture2D = texture2D;
        mUIView.SetShareTexture2D(texture2D);
        mUIView.SetShowTexture2D(texture2D);
        btnList.ShowList(needShowSaveBtn);
        // Unity's StopCoroutine by string only stops coroutines started with that same string, so
        // both calls use one name to cancel a capture still running from an earlier call.
        string Sting = nameof(CaptureScreenshot);
        StopCoroutine(Sting);
        StartCoroutine(Sting);
    }
    public GameStatisticsService GetGameStatisticsService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    private void RefreshGift()
    {
        long LastShareGiftCDatetime = FaLaoHuHang.JieFaLaoChang(GetGameStatisticsService.GetLastShareGiftDate());
        DateTime lastShareDate = new DateTime(LastShareGiftCDatetime);
        long nextGiftTicks = lastShareDate.AddDays(1).Ticks;
        // The gift becomes available once the current server time reaches the last gift time plus
        // one day, compared as ticks; e.g. a last gift at 10:00 makes it available from 10:00 the
        // next day.
        bool isCanGetShareGift = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()) >= nextGiftTicks;
        mUIView.ShowGobjShareGift(isCanGetShareGift);
        mUIView.SetShareRewardCount(30);
        if (isCanGetShareGift == false)
        {
            // 设置倒数时间
            mUIView.SetDaoJiShi(RefreshGift);
        }
    }
    private void RefreshShareLeijiDays()
    {
        ZuoLuoData data = JinxServiceFactory.SharedJinxServiceFactory().
            GetZuoLuoDataService().GetZuoLuoData(355);
        // The row is hidden when JieFaLaoZi of IsOwn equals the record's UniqueId followed by
        // "_8888".
        bool isShowLeiJiShare = !FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888");
        bool isGetedLeiJiReward = !(GetGameStatisticsService.GetisShowLeiJiReward());

        if (isShowLeiJiShare == false)
        {
            mUIView.ShowLeiJiShareRewardBtn(false);
        }
        else
        {
            int curLeiJiShareDays = FaLaoHuHang.JieFaLaoZheng(GetGameStatisticsService.GetCurLeiJiShareDays());
            int maxLeiJiShareDays = FaLaoHuHang.JieFaLaoZheng(GameStatisticsServiceImpl.GetNeedMaxLeiJiDay());
            // Reaching the required count turns the red point on regardless of the statistics
            // flag; e.g. 7 of 7 days shows "7 / 7" with the red point.
            if (curLeiJiShareDays >= maxLeiJiShareDays)
                isGetedLeiJiReward = true;
            string written = string.Format("{0} / {1}", curLeiJiShareDays, maxLeiJiShareDays);
            mUIView.SetShareDays(written);
            mUIView.ShowLeiJiShareRewardBtn(true);
        }
        mUIView.ShowLeiJiShareRewardRedPoint(isGetedLeiJiReward);
    }
    public void SetCallback(Action<ShareWay, string, Texture2D> onClickShare, Action<string, Texture2D> onClickSaveImage)
    {
        mOnClickShare = onClickShare;
        mOnClickSaveImage = onClickSaveImage;
    }

    protected IEnumerator CaptureScreenshot()
    {
        mUIView.ShowShareTexture(true);
        yield return ReadShareTexture();
        mUIView.ShowShareTexture(false);
    }
    protected abstract IEnumerator ReadShareTexture();
    private void ClickShareBtn(ShareWay shareWay)
    {
        // Share sends mShareTexture2D, which this class never assigns, while save sends the
        // texture given to SetShareWindow.
        mOnClickShare?.Invoke(shareWay, PicName, mShareTexture2D);
    }

    private void ClickSaveImage()
    {
        mOnClickSaveImage?.Invoke(PicName, mSaveTexture2D);
    }

    public void ShowAnimation()
    {
        mUIView.ShowAnimation();
    }
}
