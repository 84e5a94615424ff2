/*
 * Shows one cumulative-purchase reward item whose target, reward count and progress come from
 * stored strings: each is passed through QiaoGeNiuBi.LianHuaQingWenstr, a manager-supplied string
 * is removed with Replace, and the rest is parsed with IntTool.Parse. SetLeiChongData must run
 * first: it stores the data and callbacks, caches the target in uiTargetCount and sets
 * WeiLingQuGuo. AutoRefreshData draws progress against that cached target. ClickLingQu re-derives
 * the values, records the claim through the manager and hands a reward list to the chest reward
 * page, whose close action is the callback passed as onHideChestUi.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(DianQuanLeiChongItemUIView))]
public class DianQuanJinLiLeiChongItemUIViewModel : ViewModeBase<DianQuanLeiChongItemUIView>
{
    /// <summary>
    /// 是否未领取过
    /// </summary>
    public bool WeiLingQuGuo;
    
    /// <summary>
    /// 管理器
    /// </summary>
    private QiaoYeBiManager mManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); } }

    /// <summary>
    /// 当前购买成功领取的礼包数据
    /// </summary>
    private QiaoYeLeiChongData curLeiChongData;

    /// <summary>
    /// 刷新叶签红点的回调
    /// </summary>
    private System.Action<bool> mRefreshYeQianRedPoint;
    
    /// <summary>
    /// 领取奖励成功的回调
    /// </summary>
    private System.Action mOnFinishGetReward;
    
    /// <summary>
    /// 弹出宝箱的回调
    /// </summary>
    private System.Action mOnShowChestUi;
    
    /// <summary>
    /// UI上显示的目标值 防止被人为导致领取无效
    /// </summary>
    private int uiTargetCount = 99999;

    /// <summary>
    /// Must run before AutoRefreshData, since uiTargetCount keeps its 99999 default until this sets
    /// it. The fourth callback is stored as the reward-finished action and later given to the
    /// reward page as its close callback.
    /// </summary>
    public void SetLeiChongData(QiaoYeLeiChongData data, System.Action<bool> refreshYeQianRedPoint, System.Action onShowChestUi, System.Action onHideChestUi)
    {
        curLeiChongData = data;
        mRefreshYeQianRedPoint = refreshYeQianRedPoint;
        mOnShowChestUi = onShowChestUi;
        mOnFinishGetReward = onHideChestUi;
        // The target and the reward count are both cleaned with the string from
        // GetDianQuanLeiChongConfigMiYao, while the claimed value below uses the separate string
        // from GetJinLiLeiChongIsGotMiYao.
        string target = QiaoGeNiuBi.LianHuaQingWenstr(data.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        target = target.Replace(mi, "");
        uiTargetCount = IntTool.Parse(target);
        
        string isGot = QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetJinLiLeiChongYiLingQuTarget());
        string isGotMiYao = mManager.GetJinLiLeiChongIsGotMiYao();
        isGot = isGot.Replace(isGotMiYao, "");
        // Example: a claimed value of 0 against a target of 100 gives true; once the claimed value
        // reaches 100 it gives false. The manager reads this flag right after the call to pick
        // which item to show.
        WeiLingQuGuo = IntTool.Parse(isGot) < uiTargetCount;
        
        string jiangli = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.JinDuJiangLiCount);
        jiangli = jiangli.Replace(mi, "");
        
        // The reward count is shown as the cleaned string without being parsed.
        mUIView.SetJinDuRewardCount(jiangli);
    }

    /// <summary>
    /// Progress uses the cached uiTargetCount rather than re-reading curLeiChongData. Example:
    /// current 30 and target 100 give the label "30 / 100", a slider of 0.3 and no red point, and
    /// the float cast keeps that ratio from truncating to 0.
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        string previousDQCountMiYao = mManager.GetDianQuanLeiChongMiYao();
        int curDQ = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetDianQuanLeiChongC()).Replace(previousDQCountMiYao, ""));
        mUIView.SetSliderLab($"{curDQ} / {uiTargetCount}");
        mUIView.SetSlider((float)curDQ / uiTargetCount);
        mUIView.ShowMaxRedPoint(curDQ >= uiTargetCount);
        // The tab red-point callback receives the same reached-target flag as the item's own red
        // point.
        mRefreshYeQianRedPoint?.Invoke(curDQ >= uiTargetCount);
    }

    /// <summary>
    /// The current count and the target are re-read here instead of using uiTargetCount. A claim
    /// happens only when the count reaches the target and the recorded claimed target is still
    /// below it; if the reward is already claimed, nothing happens.
    /// </summary>
    private void ClickLingQu()
    {
        string previousDQCountMiYao = mManager.GetDianQuanLeiChongMiYao();
        int curDQ = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetDianQuanLeiChongC()).Replace(previousDQCountMiYao, ""));
        
        string target = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.TargetJinDu);
        string mi = mManager.GetDianQuanLeiChongConfigMiYao();
        int targateInt = IntTool.Parse(target.Replace(mi, ""));
        if (curDQ >= targateInt)
        {
            string isGot = mManager.GetJinLiLeiChongIsGotMiYao();
            int isGotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetJinLiLeiChongYiLingQuTarget()).Replace(isGot, ""));
            if (isGotTarget < targateInt)
            {
                // The claim is recorded before the reward list is built and shown.
                mManager.SetJinLiLeiChongYiLingQu(curLeiChongData);

                string jinDu = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.JinDuJiangLiCount);
                int jinDuTarget = IntTool.Parse(jinDu.Replace(mi, ""));

                // The cleaned id picks the reward set. For any id other than "DQJL" or "DQQLL" the
                // list stays empty, but the chest callback and the reward page still run.
                string leiChongId = QiaoGeNiuBi.LianHuaQingWenstr(curLeiChongData.LeiChongId).Replace(mi, "");
                var rewardList = new System.Collections.Generic.List<JinxReward>();
                if (leiChongId == "DQJL")
                {
                    // Each part of the data from GetShanZhiData(46) counts as owned when
                    // JieFaLaoZi of its IsOwn equals its UniqueId followed by "_8888". allGot
                    // starts true, so an empty PartDataList counts as all owned.
                    var push = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(46);
                    bool allGot = true;
                    foreach (var data in push.PartDataList)
                    {
                        if (!data.IsOwn.JieFaLaoZi().Equals(data.UniqueId + "_8888"))
                        {
                            allGot = false;
                            break;
                        }
                    }

                    // When all parts are owned, "ShanZhiFenChen" is given in the parsed reward
                    // count; otherwise five fixed rewards are given, one of each.
                    if (allGot)
                    {
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "ShanZhiFenChen",
                            rewardCount = jinDuTarget,
                        });
                        FlurryStatisticsGame.DianQuan_LingQuJinLi("DianQuanJinLiLeiChongItemUIViewModel",
                            "ClickLingQu", leiChongId, "ShanZhiFenChen", jinDuTarget);
                    }
                    else
                    {
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "h00_75",
                            rewardCount = 1,
                        });
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "e46_0",
                            rewardCount = 1,
                        });
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "e46_1",
                            rewardCount = 1,
                        });
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "e46_2",
                            rewardCount = 1,
                        });
                        rewardList.Add(new JinxReward()
                        {
                            rewardType = "e46_3",
                            rewardCount = 1,
                        });
                        FlurryStatisticsGame.DianQuan_LingQuJinLi("DianQuanJinLiLeiChongItemUIViewModel", "ClickLingQu", leiChongId, "e46", 1);
                    }
                }else if (leiChongId == "DQQLL")
                {
                    // The same ownership test is applied to the single entry from
                    // GetZuoLuoData(324), choosing "ShanZhiFenChen" with the parsed count or one
                    // "w324".
                    var push = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(324);
                    JinxReward rw;
                    if (push.IsOwn.JieFaLaoZi().Equals(push.UniqueId + "_8888"))
                    {
                        rw = new JinxReward()
                        {
                            rewardType = "ShanZhiFenChen",
                            rewardCount = jinDuTarget,
                        };
                    }
                    else
                    {
                        rw = new JinxReward()
                        {
                            rewardType = "w324",
                            rewardCount = 1,
                        };
                    }
                    rewardList.Add(rw);
                    FlurryStatisticsGame.DianQuan_LingQuJinLi("DianQuanJinLiLeiChongItemUIViewModel",
                        "ClickLingQu", leiChongId, rw.rewardType, rw.rewardCount);
                }
                
                // The show-chest callback fires before the page opens. mOnFinishGetReward runs
                // when that page closes, and that is where the manager moves on to the next stage.
                mOnShowChestUi?.Invoke();
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
                    rewardList
                    , mOnFinishGetReward, null, GetRewardWay.Normal);
                return;
            }
        }
        else
        {
            // The localized text is filled with the shortfall; for example, target 100 and current
            // 70 fill in 30.
            string conent = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DianQuanSaleJiFenBuZuTips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(conent, targateInt - curDQ));
        }
    }
}
