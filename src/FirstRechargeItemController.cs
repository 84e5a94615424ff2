/*
 * Shows the first-recharge reward entry. Once the player has recharged it shows a claim button or
 * a claimed marker; otherwise it shows a countdown to the event end. Rewards are parsed lazily
 * from the serialized rewardDatas strings. Claiming marks the reward as taken in RechargeService
 * before the reward page opens, and the page's callback restores the claimed look and shows this
 * object again.
 */
using UnityEngine;
using System.Collections.Generic;
using BrireRel;
using System;

public sealed class FirstRechargeItemController : MonoBehaviour
{
    [SerializeField] private GameObject gobjGetBtn;
    [SerializeField] private GameObject gobjGot;
    [SerializeField] private GameObject gobjDaoJiShi;
    [SerializeField] private DaoJishiTool DaoJishi;

    [SerializeField] private GameObject NameEN;
    [SerializeField] private GameObject NameCN;

    /// <summary>
    /// Each entry is "type,count", for example "coin,100"; extra fields are ignored.
    /// </summary>
    public string[] rewardDatas;

    List<JinxReward> _rewards;
    private System.Action GetRewardCallBack;
    private System.Action closeWindowCallBack;

    List<JinxReward> rewards
    {
        get
        {
            // Parsed once and cached, so edits to rewardDatas after the first read are not picked
            // up. Lines with fewer than two fields are logged and skipped, and a count that is not
            // an integer makes int.Parse throw.
            if (_rewards == null)
            {
                _rewards = new List<JinxReward>();
                string[] rData = null;
                for (int i = 0, iMax = rewardDatas.Length; i < iMax; i++)
                {
                    rData = rewardDatas[i].Split(',');
                    if (rData.Length < 2)
                    {
                        Debug.LogError($"奖励列表第{i}行配置错误：{rewardDatas[i]}");
                        continue;
                    }

                    var Jinx = new JinxReward();
                    Jinx.rewardType = rData[0];
                    Jinx.rewardCount = int.Parse(rData[1]);
                    _rewards.Add(Jinx);
                }
            }
            
            return _rewards;
        }
   
    }
    private RechargeService mService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetRechargeService();
        }
    }
    int userRechargeTotalAmount
    {
        get
        {
            return mService.GetCurRechargeEventTypeUserRechargeTotalAmount();
        }
    }

    public void ShowFirstRechargeItem(System.Action GetRewardCallBack, System.Action closeWindowCallBack)
    {
        GuidePanleSFX.StopALLNoise = true;
        this.GetRewardCallBack = GetRewardCallBack;
        this.closeWindowCallBack = closeWindowCallBack;
        bool isGetFirstRewards;
        // Any positive recharge total under the current event type counts as eligible.
        if (userRechargeTotalAmount > 0)
        {
            isGetFirstRewards = mService.IsGetFirstRechargeReward;
            gobjGetBtn.SetActiveEx(!isGetFirstRewards);
            gobjGot.SetActiveEx(isGetFirstRewards);
            gobjDaoJiShi.SetActiveEx(false);
        }
        else
        {
            gobjGot.SetActiveEx(false);
            gobjGetBtn.SetActiveEx(false);
            gobjDaoJiShi.SetActiveEx(true);
            SetDaoJiShi();
        }

        // isEnLanguage is true when GameLanguageIP.isCN holds or the system language is
        // traditional Chinese, and then NameCN is shown instead of NameEN.
        bool isEnLanguage = GameLanguageIP.isCN || GameLanguageIP.systemLanguage == SystemLanguage.ChineseTraditional;

        NameEN.SetActiveEx(!isEnLanguage);
        NameCN.SetActiveEx(isEnLanguage);
    }

    void SetDaoJiShi()
    {
        DaoJishi.enabled = true;
        DaoJishi.StartRefreshDaoJiShi(mService.AllEndTime());
        DaoJishi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same button logic as the recharged branch of ShowFirstRechargeItem, leaving the countdown
    /// untouched.
    /// </summary>
    void RefreshBtn()
    {
        bool isGetFirstRewards = mService.IsGetFirstRechargeReward;
        gobjGetBtn.SetActiveEx(!isGetFirstRewards);
        gobjGot.SetActiveEx(isGetFirstRewards);
    }

    //领取
    void ClickGetBtn()
    {
        // The flag is set before the reward page opens, so further clicks do nothing. The object
        // stays hidden until the page callback shows it again.
        if (!mService.IsGetFirstRechargeReward)
        {
            if (userRechargeTotalAmount > 0)
            {
                gameObject.SetActive(false);
                mService.SetIsGetFirstRechargeReward(true);
                FlurryStatisticsGame.GetRechargeReward(RechargeEventType.FirstRecharge.ToString(), userRechargeTotalAmount);
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, () =>
                {
                GetRewardCallBack?.Invoke();
                gobjGetBtn.SetActiveEx(false);
                gobjDaoJiShi.SetActiveEx(false);
                gobjGot.SetActiveEx(true);
                gameObject.SetActive(true);
                }, null, GetRewardWay.HuoWen);
            }
            else
            {
                // Without any recharge, a localized tip popup is shown and nothing is granted.
                string desc = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("First_ChargeTips");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup( desc);
            }
        }
    }

    /// <summary>
    /// Runs the close callback before deactivating and destroying, and clears the StopALLNoise flag
    /// that ShowFirstRechargeItem set.
    /// </summary>
    void DoHide()
    {
        closeWindowCallBack?.Invoke();
        gameObject.SetActive(false);
        GuidePanleSFX.StopALLNoise = false;
        Destroy(gameObject);
    }
}
