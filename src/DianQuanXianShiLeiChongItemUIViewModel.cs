/*
 * Drives one cumulative-reward row. It reads a target and a reward amount from stored strings,
 * tracks whether the reward was claimed, and pushes a CanGet, NotCanGet or Done state to the view
 * through a bindable property. SetLeiChongData must run after OnInite so the view handler is
 * already bound. If the row is unclaimed, it listens for progress changes and compares each
 * against the target. OnClickGetReward rechecks progress and claim status through the manager,
 * records the claim, adds the amount and opens the chest UI; the listener is dropped on claim or
 * in OnDestroy.
 */
using BrireRel;
using UnityEngine;

public class DianQuanXianShiLeiChongItemUIViewModel : ViewModeBase<DianQuanXianShiLeiChongItemUIView>
{
    /// <summary>
    /// 可领取状态
    /// </summary>
    public BindableProperty<CanGetState> mCanGetState = new BindableProperty<CanGetState>(true, CanGetState.CanGet);

    /// <summary>
    /// 当前数据
    /// </summary>
    private QiaoYeLeiChongData mCurData;

    /// <summary>
    /// 是否已经领取奖励
    /// </summary>
    private bool mIsGotCache = false;

    /// <summary>
    /// 弹出宝箱的回调
    /// </summary>
    private System.Action mOnShowChestUi;

    /// <summary>
    /// 关闭宝箱的回调
    /// </summary>
    private System.Action mOnCloseChestUi;

    /// <summary>
    /// 管理器
    /// </summary>
    private QiaoYeBiManager mManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); } }

    /// <summary>
    /// 目标值
    /// </summary>
    public int mTargetCache { get; private set; }

    protected override void OnInite()
    {
        base.OnInite();
        // Binding here means every later Value assignment, including the ones in SetLeiChongData,
        // reaches the view.
        mCanGetState.AddEvent(mUIView.SetItemCanGetState);
    }

    private void OnDestroy()
    {
        // Removes the handler from the static progress event so it no longer points at this
        // destroyed row.
        QiaoYeBiManager.UnregisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu);
    }

    public void SetLeiChongData(QiaoYeLeiChongData data, System.Action onShowChestUi, System.Action onHideChestUi)
    {
        mCurData = data;
        mOnShowChestUi = onShowChestUi;
        mOnCloseChestUi = onHideChestUi;
        // Each stored value is turned into a string by LianHuaQingWenstr, the manager's key string
        // is removed and the rest is parsed; if the result is the key followed by "500", the
        // target is 500.
        string target = QiaoGeNiuBi.LianHuaQingWenstr(data.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        target = target.Replace(mi, "");
        mTargetCache = IntTool.Parse(target);
        mUIView.SetLabTarget(mTargetCache);
        
        string jinDu = QiaoGeNiuBi.LianHuaQingWenstr(data.JinDuJiangLiCount);
        jinDu = jinDu.Replace(mi, "");
        mUIView.SetLabRewardCount(jinDu);

        string isGot = mManager.GetXianShiLeiChongIsGotMiYao(data.LeiChongId);
        int isGotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongYiLingQuTarget(data.LeiChongId)).Replace(isGot, ""));
        // Only an exact match with this row's target counts as claimed; a different recorded
        // target leaves the row unclaimed.
        mIsGotCache = isGotTarget == mTargetCache;

        if (mIsGotCache)
        {
            mCanGetState.Value = CanGetState.Done;
        }
        else
        {
            // Unclaimed rows keep the initial CanGet state until the first progress event arrives.
            QiaoYeBiManager.RegisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu);
        }
    }

    /// <summary>
    /// Resyncs after a claim recorded elsewhere; once the cache is true it returns at once.
    /// </summary>
    public void CheckIsGotReward()
    {
        if (mIsGotCache)
        {
            //已经领取过
            return;
        }

        string isGot = mManager.GetXianShiLeiChongIsGotMiYao(mCurData.LeiChongId);
        int isGotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongYiLingQuTarget(mCurData.LeiChongId)).Replace(isGot, ""));
        mIsGotCache = isGotTarget == mTargetCache;

        if (mIsGotCache)
        {
            QiaoYeBiManager.UnregisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu);
            mCanGetState.Value = CanGetState.Done;
        }
    }

    private void OnChangeLeiChongJinDu(int jinDu)
    {
        if (mIsGotCache)
        {
            //已经领取过
            return;
        }
        // With a target of 500, progress 499 gives NotCanGet and 500 gives CanGet.
        mCanGetState.Value = jinDu >= mTargetCache ? CanGetState.CanGet : CanGetState.NotCanGet;
    }

    private void OnClickGetReward()
    {
        string udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // The user id is appended to the amount below before it is passed on, so without it the
        // claim is abandoned.
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string previousDQCountMiYao = mManager.GetXianShiLeiChongJinDuMiYao();
        // Progress is read fresh from the manager rather than taken from the last event.
        int curDQ = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongJinDu()).Replace(previousDQCountMiYao, ""));

        string target = QiaoGeNiuBi.LianHuaQingWenstr(mCurData.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        int targateInt = IntTool.Parse(target.Replace(mi, ""));
        if (curDQ >= targateInt)
        {
            string isGot = mManager.GetXianShiLeiChongIsGotMiYao(mCurData.LeiChongId);
            int isGotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongYiLingQuTarget(mCurData.LeiChongId)).Replace(isGot, ""));
            // A recorded claim equal to this target blocks a second grant and shows an
            // already-claimed popup instead.
            if (isGotTarget != targateInt)
            {
                // Local state moves to Done before the reward is granted, so later progress events
                // and clicks see it as claimed.
                QiaoYeBiManager.UnregisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu);
                mIsGotCache = true;
                mCanGetState.Value = CanGetState.Done;
                string jinDu = QiaoGeNiuBi.LianHuaQingWenstr(mCurData.JinDuJiangLiCount);
                jinDu = jinDu.Replace(mi, "");

                // The reward amount string and the user id are joined and passed through BoJiBan
                // before being handed to AddQiaoYeBiC.
                string copy = (jinDu + udid).BoJiBan();
                
                // The claim is recorded before the amount is added.
                mManager.SetXianShiLeiChongYiLingQu(mCurData);
                mManager.AddQiaoYeBiC(copy, "DianQuanXianShiLeiChongItemUIViewModel", "OnClickGetReward", true);

                JinxReward reward = new JinxReward()
                {
                    rewardType = "q004",
                    rewardCount = IntTool.Parse(jinDu),
                };
                mOnShowChestUi?.Invoke();
                // When the chest page closes, OnCloseChestUi forwards to the hide callback
                // supplied in SetLeiChongData.
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(reward, OnCloseChestUi, GetRewardWay.Normal);

                FlurryStatisticsGame.DianQuan_LingQuLeiChong("DianQuanXianShiLeiChongItemUIViewModel",
                    "OnClickGetReward", targateInt, curDQ, jinDu);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LeiJiDianQuanBuyNum_YiLingQu");
            }
        }
        else
        {
            string conent = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DianQuanSaleJiFenBuZuTips");
            // The shortfall fills the localized text; a target of 500 with progress 320 shows 180.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(conent, targateInt - curDQ));
        }
    }

    /// <summary>
    /// The null check lets a row work without a hide callback.
    /// </summary>
    private void OnCloseChestUi()
    {
        mOnCloseChestUi?.Invoke();
    }
}
