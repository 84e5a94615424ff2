/*
 * Drives a repeating cumulative-purchase item whose current entry is the manager's linked-list
 * node, read fresh through curLeiChongData on every access. SetCallback stores the callbacks.
 * AutoRefreshData hides the view when there is no entry and otherwise draws progress. ClickLingQu
 * claims a single "q004" reward when the count reaches the target and the claimed target is below
 * it. OnGetRewardSuccess then either reports that all rewards are done or draws the next entry.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 头顶存有点券累积折叠的View
/// 点券购买到特定金额后可以领取对应金额的点券折叠
/// </summary>
[RequireComponent(typeof(DianQuanLeiChongItemUIView))]
public class DianQuanLeiChongItemUIViewModel : ViewModeBase<DianQuanLeiChongItemUIView>
{
    /// <summary>
    /// 外部绑定的购买成功
    /// </summary>
    private System.Action mOnGetAllLeiChongCallback;

    /// <summary>
    /// 刷新叶签红点的回调
    /// </summary>
    private System.Action<bool> mRefreshYeQianRedPoint;
    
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
    /// Every access calls the manager, so after SetLeiChongYiLingQu the node can differ from the
    /// one read before the claim.
    /// </summary>
    private System.Collections.Generic.LinkedListNode<QiaoYeLeiChongData> curLeiChongData
    {
        get { return mManager.GetQiaoYeLeiChongDatas(); }
    }

    public void SetCallback(System.Action onGetAllLeiChongCallback, System.Action<bool> refreshYeQianRedPoint, System.Action onShowChestUi, System.Action onHideChestUi)
    {
        mOnGetAllLeiChongCallback = onGetAllLeiChongCallback;
        mRefreshYeQianRedPoint = refreshYeQianRedPoint;
        mOnShowChestUi = onShowChestUi;
        mOnCloseChestUi = onHideChestUi;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Hides the view without any callback when there is no entry; only OnGetRewardSuccess
        // invokes the all-done callback.
        if (curLeiChongData == null || curLeiChongData.Value == null)
        {
            HideView();
            return;
        }
        RefreshLeiChongItem();
    }

    private void ClickLingQu()
    {
        if (curLeiChongData == null || curLeiChongData.Value == null)
        {
            return;
        }
        
        // The current count comes from the JiSuanReward getters, while the target and the reward
        // still use the shared config string.
        string previousDQCountMiYao = mManager.GetJiSuanRewardDianQuanLeiChongMiYao();
        int curDQ = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetJiSuanRewardDianQuanLeiChongC()).Replace(previousDQCountMiYao, ""));
        
        string target = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.Value.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        int targateInt = IntTool.Parse(target.Replace(mi, ""));
        if (curDQ >= targateInt)
        {
            string isGot = mManager.GetLeiChongIsGotMiYao();
            int isGotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetLeiChongYiLingQuTarget()).Replace(isGot, ""));
            if (isGotTarget < targateInt)
            {
                string jinDu = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.Value.JinDuJiangLiCount);
                jinDu = jinDu.Replace(mi, "");
                // The reward is built from the current entry before SetLeiChongYiLingQu, so it
                // carries the claimed entry's count even if the node changes afterwards.
                JinxReward reward = new JinxReward()
                {
                    rewardType = "q004",
                    rewardCount = IntTool.Parse(jinDu),
                };
                mManager.SetLeiChongYiLingQu();
                FlurryStatisticsGame.DianQuan_LingQuLeiChong("DianQuanLeiChongItemUIViewModel", "ClickLingQu", targateInt,
                    curDQ, jinDu);
                mOnShowChestUi?.Invoke();
                // OnGetRewardSuccess is passed as the close callback of the chest page.
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, OnGetRewardSuccess, null, GetRewardWay.Normal);
                return;
            }
        }
        else
        {
            string conent = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DianQuanSaleJiFenBuZuTips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(conent, targateInt - curDQ));
        }
    }

    /// <summary>
    /// Re-reads the node after the reward page closes. If no entry remains, the view hides and the
    /// all-done callback runs; otherwise the next entry is drawn. mOnCloseChestUi runs last in both
    /// cases.
    /// </summary>
    private void OnGetRewardSuccess()
    {
        if (curLeiChongData == null || curLeiChongData.Value == null)
        {
            HideView();
            mOnGetAllLeiChongCallback?.Invoke();
        }
        else
        {
            RefreshLeiChongItem();
        }

        mOnCloseChestUi?.Invoke();
    }

    private void RefreshLeiChongItem()
    {
        string previousDQCountMiYao = mManager.GetJiSuanRewardDianQuanLeiChongMiYao();
        int curDQ = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetJiSuanRewardDianQuanLeiChongC()).Replace(previousDQCountMiYao, ""));
        string target = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.Value.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        int targateInt = IntTool.Parse(target.Replace(mi, ""));
        // Example: a count of 250 against a target of 500 draws "250 / 500" and a half-filled
        // slider; the float cast keeps the ratio from truncating to 0.
        mUIView.SetSliderLab($"{curDQ} / {targateInt}");
        mUIView.SetSlider((float)curDQ / targateInt);
        mUIView.ShowMaxRedPoint(curDQ >= targateInt);
        mRefreshYeQianRedPoint?.Invoke(curDQ >= targateInt);
        string jinDu = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.Value.JinDuJiangLiCount);
        jinDu = jinDu.Replace(mi, "");
        mUIView.SetJinDuRewardCount(jinDu);
    }
}
