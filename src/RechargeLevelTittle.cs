/*
 * Shows one tier of a cumulative recharge reward list. SetRechargeLevel stores the tier config and
 * shows the one background that matches the tier state. It then fills the child reward items and
 * collects the rewards it shows into tempRewards. ClickGetBtn reads curData and tempRewards, so it
 * relies on SetRechargeLevel having run first. It either hands those rewards to the stored
 * callback or shows a popup with the target price. The three sliders and three labels always
 * receive the same value, while each slider's visibility is toggled on its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using System;
using BrireRel;

public class RechargeLevelTittle : MonoBehaviour
{
    [SerializeField] private Transform rewardParent;

    [SerializeField] private UISlider sldTotalAmount;
    [SerializeField] private UISlider sldTotalAmount2;
    [SerializeField] private UISlider sldTotalAmount3;

    [SerializeField] private UILabel labTotalAmount;
    [SerializeField] private UILabel labTotalAmount2;
    [SerializeField] private UILabel labTotalAmount3;

    [SerializeField] private RechargeLevelTittleFinishedBg finishedBg;
    [SerializeField] private RechargeLevelTittleBg nowBg;
    [SerializeField] private RechargeLevelTittleBg nextBg;
    [SerializeField] private RechargeLevelTittleBgBase futureBg;

    /// <summary>
    /// Background chosen by the last SetRechargeLevel call; it is null when the state matched no
    /// case, which the click callback and RefreshCurTitleBg check for.
    /// </summary>
    private RechargeLevelTittleBgBase curTitleBg;

    private ChangQiLeiChongConfig curData;
    /// <summary>
    /// Receives the rewards and a callback; the callback given from ClickGetBtn runs RefreshTitleBg
    /// on the current background.
    /// </summary>
    private Action<List<JinxReward>,Action> GetRewardFunction;

    private BuildRoleModelInfo mModelInfo;


    private ChangQiLeiChongDataManager mService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager();
        }
    }

    private string GetRechargeLevelPrice(Dictionary<string, int> PSaleIDs)
    {
        // Price per code times its count, summed; for example, codes priced 0.99 ×2 and 4.99 ×1
        // give 6.97.
        var value = PSaleIDs.Sum(kv => JinxBillingService.SharedJinxBillingService.GetRMBPriceByGoodCode(kv.Key) * kv.Value);

        // An empty dictionary also sums to zero, so the [0] lookup below is only reached with at
        // least one key.
        if (value == decimal.Zero)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
               .GetLanguage("GGplay_no_login_price_tips");
        }

        string text;
        // The currency of the first key is applied to the whole sum.
        string isoCurrency =
            JinxBillingService.SharedJinxBillingService.GetIsoCurrencyByGoodCode(
                PSaleIDs.ToList(x=>x.Key)[0]);
        
        // These currencies are shown without decimals, and the cast truncates, so 360.7 in JPY
        // prints as JPY360, while 6.97 in USD prints as USD6.97.
        if (isoCurrency.Equals("KRW") || isoCurrency.Equals("JPY") || isoCurrency.Equals("CNY"))
        {
            text = ((int)value).ToString();
        }else
        {
            text = value.ToString("f2");
        }

        return isoCurrency + text;
    }

    public async Task SetRechargeLevel(ChangQiLeiChongConfig data,RechargeWindowController.LeiChongState state,Action<List<JinxReward>,Action> getRewardFunction)
    {
        curData = data;
        GetRewardFunction = getRewardFunction;

        // Hide all four backgrounds first so that only the one picked below stays visible.
        finishedBg.SetActiveEx(false);
        nowBg.SetActiveEx(false);
        nextBg.SetActiveEx(false);
        futureBg.SetActiveEx(false);


        switch (state)
        {
            case RechargeWindowController.LeiChongState.Finished:
                curTitleBg = finishedBg;

                break;
            case RechargeWindowController.LeiChongState.Now:
                curTitleBg = nowBg;
                break;
            case RechargeWindowController.LeiChongState.Next:
                curTitleBg = nextBg;
                break;
            case RechargeWindowController.LeiChongState.NeedHide:
                curTitleBg = futureBg;
                break;
            // Any other state leaves no background active, and the item list is not filled.
            default:
                curTitleBg = null;
                break;
        }


        if (curTitleBg != null)
        {
            curTitleBg.SetActiveEx(true);

            // The flag returned here is passed to InitItemList as RechargeRewardIsGot.
            bool isGot = curTitleBg.RefreshTitleBg(data);

            bool showDetail = await InitItemList(isGot, state);

            // Runs only after every item is initialized, because InitItemList awaits each one.
            curTitleBg.RefreshDetail(showDetail, data.TitleNameKey);
        }
    }


    public void ShowNormalSlider(bool show)
    {
        sldTotalAmount.SetActiveEx(show);
    }
    
    
    public void ShowTopSlider(bool show)
    {
        sldTotalAmount2.SetActiveEx(show);
    }
    
    public void ShowDownSlider(bool show)
    {
        sldTotalAmount3.SetActiveEx(show);
    }

    public void SetTotalAmountSliderValue(float value)
    {
        sldTotalAmount.value = value;
        sldTotalAmount2.value = value;
        sldTotalAmount3.value = value;
    }

    public void SetTotalAmountLab(string text)
    {
        labTotalAmount.SetTextEx(text);
        labTotalAmount2.SetTextEx(text);
        labTotalAmount3.SetTextEx(text);
    }

    private List<JinxReward> tempRewards;

    private async Task<bool> InitItemList(bool RechargeRewardIsGot, RechargeWindowController.LeiChongState state)
    {
        List<ChangQiLeiChongRewardConfig> rechargeRewards = curData.RewardConfigList;

        // Rebuilt on each call, so it only holds rewards of the current tier.
        tempRewards = new List<JinxReward>();

        bool needShowDetail = true;

        // Every child is reset. Children past the reward count stay empty, and rewards past the
        // child count are neither shown nor added to tempRewards.
        for (int i = 0, count = rewardParent.childCount; i < count; i++)
        {
            RechargeRewardItem item = rewardParent.GetChild(i).GetComponent<RechargeRewardItem>();
            item.ResetItem();
            item.RefreshBg(state == RechargeWindowController.LeiChongState.Now);

            if (i < rechargeRewards.Count)
            {
                // RewardBiaoShi decides whether the Change fields replace the normal reward
                // fields.
                var changeReward = mService.IsChangeReward(rechargeRewards[i].RewardBiaoShi);
                JinxReward realReward;
                if (changeReward)
                {
                    realReward = new JinxReward()
                    {
                        rewardType = rechargeRewards[i].ChangeRewardTypeMi.JieFaLaoZi(),
                        rewardCount = rechargeRewards[i].ChangeRewardCountMi.JieFaLaoZheng()
                    };
                }
                else
                {
                    realReward = new JinxReward()
                    {
                        rewardType = rechargeRewards[i].RewardTypeMi.JieFaLaoZi(),
                        rewardCount = rechargeRewards[i].RewardCountMi.JieFaLaoZheng()
                    };

                    needShowDetail = true;
                }

                // Awaited one by one, so items initialize in child order.
                await item.InitItem(realReward, changeReward);
                tempRewards.Add(realReward);
            }
        }

        return needShowDetail;
    }

    /// <summary>
    /// Target price, computed on the first click that falls short and reused on later ones.
    /// </summary>
    private string Price;
    private void ClickGetBtn()
    {
        int DengJi = curData.LeiChongTarget.JieFaLaoZheng();
        // A non-positive target becomes int.MaxValue, so only a progress of int.MaxValue would
        // meet it.
        if(DengJi <= 0)
        {
            DengJi = int.MaxValue;
        }
        int leiChongJinDu = 0;
        string Id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Without a user id, or with "-1", progress stays 0.
        if(!string.IsNullOrEmpty(Id) && !"-1".Equals(Id))
        {
            // The user id is removed from the progress string before parsing; for example, id 42
            // and string 42600 give 600.
            leiChongJinDu = IntTool.Parse(JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().GetCurLeiChongJinDu().JieFaLaoZi().Replace(Id, ""));
        }
        // For example, target 500 with progress 600 takes the reward path, while progress 300
        // shows the popup.
        if (leiChongJinDu >= DengJi)
        {
            // The rewards are handed off first, then the home assets are refreshed and the tier is
            // marked as got.
            GetRewardFunction?.Invoke(tempRewards, ()=> 
                {
                    if(curTitleBg != null)
                    {
                        curTitleBg.RefreshTitleBg(curData);
                    }
                    
                });
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
            mService.SetIsGotLeiChongReward(curData.UniqueId, true);


            FlurryStatisticsGame.GetRechargeReward(curData.UniqueId.JieFaLaoZi(), leiChongJinDu);
        }
        else
        {
            if(Price == null)
            {
                Price = mService.GetLeiChongTargetPrice(curData);
            }
            
            var msgTemplate = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("LJCZ_Lingjiangtishi");

            msgTemplate = string.Format(JinxServerTimeServiceImpl.cultureInfo, msgTemplate, Price);
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msgTemplate);
        }
    }

    private void ClickShowModelBtn()
    {
        // OnRoleCloseWindow is passed so that the stored callback runs when the preview closes.
        curData.YuLanInfo.ShowYuLan(OnRoleCloseWindow);
    }

    void OnRoleCloseWindow()
    {
        OnCloseRoleWindow?.Invoke();
    }
    Action OnCloseRoleWindow;
    /// <summary>
    /// Replaces any earlier callback, since only one is held.
    /// </summary>
    public void SetOnCloseRoleWindow(Action callBack)
    {
        OnCloseRoleWindow = callBack;
    }
    private void RefreshCurTitleBg()
    {
        if (curTitleBg != null)
        {
            curTitleBg.RefreshTitleBg(curData);
        }
    }
}
