/*
 * Drives the window where the player pays to finish the current repair of DianLiang early, using
 * speed-up coins, 600 diamonds or a watched ad. SetDianLiangState reads the first repair end time
 * from the current GongChangHDDataService and turns isChongDian on or off. While it is on, Update
 * calls RefreshChongDianData every frame to redraw the countdown, slider and cost, and hands back
 * to SetDianLiangState once the time is negative. ClickSkipButton and RefreshChongZhiHuoBiState
 * apply the same fever and charge-count test, so the button shown matches the payment path taken.
 * Each successful payment ends in HuiFuDianLiang.
 */
using BrireRel;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 工厂电力充值界面的视图模型
/// </summary>
[RequireComponent(typeof(GongChangDianLiChongZhiWindowView))]
public class GongChangDianLiChongZhiWindowViewModel : ViewModeBase<GongChangDianLiChongZhiWindowView>
{
    /// <summary>
    /// 正在充点
    /// </summary>
    private bool isChongDian = false;

    /// <summary>
    /// 关闭窗口事件
    /// </summary>
    private Action mOnCloseWindow;

    /// <summary>
    /// Fetched from the service factory on every access rather than cached, so each read sees
    /// whatever activity data is current at that moment.
    /// </summary>
    private GongChangHDDataService CurGongChangData
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    private DianChiJianZhuData curLevelDianChiJianZhuData
    {
        get
        {
            return CurGongChangData.GetCurLevelDianChiJinZhu();
        }
    }
    /// <summary>
    /// Stores the close callback before showing, so CloseWindow can invoke it, and rebinds the
    /// Android back button to CloseWindow each time the window opens.
    /// </summary>
    public void ShowWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        ShowView(true);
        SetAndroidBackBtn();
    }

    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }
    protected override void OnInite()
    {
        base.OnInite();
        // Shows 600 as the diamond price; GemChongZhi charges its own literal 600, so the two
        // values must change together.
        mUIView.SetCostDiamondCount(600);
    }
    private void CloseWindow()
    {
        // Runs the caller's close callback, if any, before hiding the view.
        mOnCloseWindow?.Invoke();
        HideView();
    }
    /// <summary>
    /// 如果再充电中就入到刷新数据中
    /// </summary>
    private void Update()
    {
        // Polls only while a repair is counting down; SetDianLiangState is the only place that
        // sets or clears isChongDian.
        if (isChongDian)
        {
            RefreshChongDianData();
        }
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        SetDianLiangState();
    }

    /// <summary>
    /// Invoked by JiaSuBiChongZhi when the speed-up coin balance is below the skip cost; if it was
    /// never set, a short balance does nothing.
    /// </summary>
    Action NoHuoBiClickDo = null;
    public void SetNoHuoBiDoCallBack(Action ClickDO)
    {
        NoHuoBiClickDo = ClickDO;
    }
    Action _clickSkipCallBack = null;
    public void SetClickSkipCallBack(Action ClickDO)
    {
        _clickSkipCallBack = ClickDO;
    }
    /// <summary>
    /// 设置电量充值状态
    /// </summary>
    private void SetDianLiangState()
    {
        string endTime;
        // RefreshChongDianData is reached only when the value is zero or more, and it calls back
        // here only when the value is negative or missing, so the two methods cannot keep calling
        // each other.
        if (CurGongChangData.GetFirstWanXiuFuLeftTime(out endTime))        //说明是剩下了电量在修复
        {
            if (FaLaoHuHang.JieFaLaoChang(endTime) >= 0)        //说明电量充值没结束
            {
                mUIView.SetChongZhiBthState(true);
                isChongDian = true;

                // Paints the countdown at once instead of waiting for the next Update.
                RefreshChongDianData();
                RefreshChongZhiHuoBiState();

            }
            else//说明电量充值结束了
            {
                isChongDian = false;
                mUIView.SetChongZhiBthState(false);
            }
        }
        else                //说明剩下的电量都已经充值好了
        {
            mUIView.SetChongZhiBthState(false);
            isChongDian = false;
        }
    }
    /// <summary>
    /// 刷新充电进度数据
    /// </summary>
    private void RefreshChongDianData()
    {
        string endTime;
        if (CurGongChangData.GetFirstWanXiuFuLeftTime(out endTime))
        {
            long leftTime = FaLaoHuHang.JieFaLaoChang(endTime);
            if (leftTime >= 0)        //剩余时间大于0刷新充点数据
            {
                // sumTime is the configured maximum multiplied by TimeSpan.TicksPerMillisecond
                // (10,000); the slider receives leftTime divided by it as a float.
                long sumTime = FaLaoHuHang.JieFaLaoChang(CurGongChangData.GetConfigChongDianNeedMaxTimesHaoMiao()) * TimeSpan.TicksPerMillisecond;
                mUIView.SetChongZhiBthState(true);
                // The cost is re-read on every frame, so the price shown follows
                // SkipChongDianNeedFeiYong while the timer runs.
                int curCostCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.SkipChongDianNeedFeiYong());         //当前充点的花费
                mUIView.SetDaoJiShiLabel(leftTime);                 //刷新倒计时
                mUIView.SetJinDuSlider((leftTime * 1.0f) / sumTime);      //刷新进度条
                mUIView.SetCostCount(curCostCount);

            }
            else        //剩余时间小于0重新设置电量状态
            {
                SetDianLiangState();
            }
        }
        else   //剩余时间小于0重新设置电量状态
        {
            SetDianLiangState();
        }
    }
    /// <summary>
    /// 点击跳转按钮的事件
    /// </summary>
    private void ClickSkipButton()
    {

        // Fever counts only when an end time exists and its value is zero or more; && parses the
        // string only when it is present.
        bool isHaveFever = false;
        string feverTimes;
        if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out feverTimes) && FaLaoHuHang.JieFaLaoChang(feverTimes) >= 0)
        {
            isHaveFever = true;
        }

        if (isHaveFever)//如果有fever
        {
            // Below MaxDiamondChongDianTimes the player pays by ad or diamonds; a count equal to
            // the maximum falls to the speed-up coin path, as does no fever.
            if (FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetCurDiamondChongDianTimes()) < CurGongChangData.MaxDiamondChongDianTimes)//次数没超过最大次数
            {
                mUIView.ShowJiaSuBiChongZhiBtn(false);    //充钻石按钮还是使用看广告按钮刷新是根据注册时间。
                //判断是广告还是钻石充值
                string nowTickString = DateTime.Now.Millisecond.ToString();
                string ad_string = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(nowTickString));
                string _enumKeyName = ad_string.Replace("|" + nowTickString, "");
                CountryLevel enumType = EnumGetter<CountryLevel>.GetEnum(_enumKeyName, CountryLevel.A);
                if (enumType == CountryLevel.C)//如果是看广告类型
                {
                    ADChongZhi();
                }
                else //如果是钻石类型
                {
                    GemChongZhi();
                }
            }
            else//次数超过最大次数加速币充值
            {
                JiaSuBiChongZhi();
            }
        }
        else   //如果没有fever
        {
            JiaSuBiChongZhi();
        }



    }

    private void JiaSuBiChongZhi()
    {

        int allCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.SkipChongDianNeedFeiYong());
        // A balance equal to the cost is enough; only a strictly smaller balance calls
        // NoHuoBiClickDo, and nothing is deducted then.
        if (FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangShiJianCoi()) < allCount)   //如果加速币不足
        {
            NoHuoBiClickDo?.Invoke();
        }
        else
        {

            CurGongChangData.AddGongChangShiJianCoin(FaLaoHuHang.JiaFaLao(-allCount), GetType().Name, "ClickSkipButton", false);
            HuiFuDianLiang();
        }

    }

    private void ADChongZhi()
    {
        // The first popup path plays an ad through WaitforPlayAd; the second completes the charge
        // at once through ADSuccesDo with ifAdCoin true.
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate ()
        {
            StartCoroutine(WaitforPlayAd());
        }, delegate ()
        {
            FlurryWatchAd(1, true);
            ADSuccesDo(true);
        }, null, false);
    }
    /// <summary>
    /// 看广告的位置 0点击看广告成功了 //这里是看广告养宠物的位置 1看广告回复成功了
    /// </summary>
    /// <param name="step"></param>
    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "绿水活动恢复电量", ifAdCoin);
    }
    private void ADSuccesDo(bool ifAdCoin)
    {
        FlurryWatchAd(1, ifAdCoin);
        // Ad charges raise the same counter as diamond charges, so both count against
        // MaxDiamondChongDianTimes.
        CurGongChangData.AddCurDiamondChongDianTimes();
        HuiFuDianLiang();

    }
    /// <summary>
    /// 钻石充值
    /// </summary>
    private void GemChongZhi()
    {
        int heldCount = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
        int payCount = 600;
        // When short, the sale window's first callback closes it and calls GemChongZhi again, so
        // the balance is checked again before charging; its second callback shows this window
        // again and restores the back button binding.
        if (heldCount < payCount)       //如果钻石不足钻石
        {
            //切换到商店界面补充钻石界面上
            HideView();
            //打开补充钻石的界面
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                GemChongZhi();
            }, delegate ()
            {
                ShowView(true);
                SetAndroidBackBtn();
            });
        }
        else
        {
            // The diamonds are deducted before the charge count rises and the repair is completed.
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-payCount), "WuSuoPuBuyXinNengUIViewModel", "ClickBuyXinNeng", false, false, false);
            CurGongChangData.AddCurDiamondChongDianTimes();
            HuiFuDianLiang();
        }

    }

    /// <summary>
    /// 当钻石充值成功之后修复电量
    /// </summary>
    private void HuiFuDianLiang()
    {
        DianChiJianZhuData dianChiData = CurGongChangData.GetCurLevelDianChiJinZhu();
        int addCount = FaLaoHuHang.JieFaLaoZheng(dianChiData.ShengJiDaDaoValue);
        int dianchiKuaiCount = FaLaoHuHang.JieFaLaoZheng(dianChiData.DianChiKuaiCount);

        /// 单片电容器的容量
        int singleContainerCapacity = addCount / dianchiKuaiCount;
        //加到当前电量上
        mAudioService.PlayYinXiao("SFX_BoxOpen_Fever", 1f);
        CurGongChangData.SetCurDianLiang(FaLaoHuHang.JiaFaLao(singleContainerCapacity), false);
        //修复电量
        CurGongChangData.SetWanXiuFuEndTimes(true);
        // Runs after SetWanXiuFuEndTimes, so the state refresh reads the updated repair data.
        SetDianLiangState();
        // The skip callback fires before CloseWindow, which then runs the close callback and hides
        // the view.
        _clickSkipCallBack?.Invoke();
        CloseWindow();
    }
    private IEnumerator WaitforPlayAd()
    {
        // Buttons stay frozen and the loading indicator stays up for SDKADTotalManager.ADwaitTime
        // seconds before the ad is requested; the last callback logs step 0.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            ADSuccesDo(false);
        }, null, ADWeiZhi.HuoDongXiTongSpecail, 0,
        ()=> {
            FlurryWatchAd(0, false);
        });
    }
    /// <summary>
    /// 刷新充值状态
    /// </summary>
    private void RefreshChongZhiHuoBiState()
    {
        // Starts from the default of only the speed-up coin button, then swaps in the ad or
        // diamond button under the same test that ClickSkipButton uses.
        mUIView.ShowJiaSuBiChongZhiBtn(true);
        mUIView.ShowADChongZhiBtn(false);
        mUIView.ShowGemChongZhiBtn(false);

        bool isHaveFever = false;
        string feverTimes;
        if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out feverTimes) && FaLaoHuHang.JieFaLaoChang(feverTimes) >= 0)
        {
            isHaveFever = true;
        }

        if (isHaveFever && FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetCurDiamondChongDianTimes()) < CurGongChangData.MaxDiamondChongDianTimes)
        {
            mUIView.ShowJiaSuBiChongZhiBtn(false);    //充钻石按钮还是使用看广告按钮刷新是根据注册时间。
            //判断是广告还是钻石充值
            string nowTickString = DateTime.Now.Millisecond.ToString();
            string ad_string = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(nowTickString));
            string _enumKeyName = ad_string.Replace("|" + nowTickString, "");
            CountryLevel enumType = EnumGetter<CountryLevel>.GetEnum(_enumKeyName, CountryLevel.A);
            if (enumType == CountryLevel.C)//如果是看广告类型
            {
                mUIView.ShowADChongZhiBtn(true);
            }
            else //如果是钻石类型
            {
                mUIView.ShowGemChongZhiBtn(true);
            }
        }
    }





}
