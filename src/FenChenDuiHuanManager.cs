/*
 * Drives an exchange window. ShowFenChenDuiHuan stores the close callback, shows the current count
 * and builds the list according to the data manager's load error code. Code -1 schedules
 * DelayReload, which waits two real-time seconds, asks the data manager to reload and then re-runs
 * RefreshDuiHuanList. Code 0 starts a countdown that also reloads when it ends, and fills the item
 * views. Clicking an item checks the count against the cost and whether the item was already
 * taken, then deducts the cost, records the id and shows the reward. Closing stops coroutines,
 * runs the callback and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BrireRel;

using UnityEngine;

public class FenChenDuiHuanManager : MonoBehaviour
{
    [SerializeField] private GameObject gobjList;

    [SerializeField] private GameObject gobjLoadFailed;
    [SerializeField] private UILabel labLoadFailedTips;

    [SerializeField] private DaoJishiTool daoJiShi;

    [SerializeField] private UILabelModel_Int fenChenCountVM;
    [SerializeField] private List<FenChenDuiHuanItemUIViewModel> duiHuanItemList;

    /// <summary>
    /// Set by ShowFenChenDuiHuan and run by ClickClose just before destruction; it may be null.
    /// </summary>
    private Action mOnCloseWindow;

    /// <summary>
    /// These services are looked up from the factory on every access, not cached.
    /// </summary>
    private GameStatisticsService gameStatisticsService
    {
        get => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    }

    private QuaviRiaDataService gameDataService
    {
        get => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    }

    private FenChenDataManager fenChenDataManager
    {
        get => JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager();
    }

    /// <summary>
    /// Fetched from the data manager on each access, so the loop reads it again for every index.
    /// </summary>
    private List<FenChenDuiHuanData> mDuiHuanDatas
    {
        get => fenChenDataManager.GetFenChenDuiHuanDatas();
    }

    public void ShowFenChenDuiHuan(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;

        RefreshFenChenCount(false);
        RefreshDuiHuanList();

        // Registers ClickClose with QiXunADManager. The same method is passed to items so they can
        // re-register it.
        SrtAndBackBtnCallback();
    }

    private void SrtAndBackBtnCallback()
    {
        QiXunADManager.SetonClickAndBackBth(ClickClose);
    }

    /// <summary>
    /// Reads the stored count, passes it through LianHuaQingWenstr, strips every occurrence of the
    /// count key and parses the rest. With tween true the label animates over 0.1 s, as it does
    /// after a claim.
    /// </summary>
    private void RefreshFenChenCount(bool tween)
    {
        string shanZhiFenChenCountStr = fenChenDataManager.GetShanZhiFenChenCount();
        shanZhiFenChenCountStr = QiaoGeNiuBi.LianHuaQingWenstr(shanZhiFenChenCountStr);

        string shanZhiFenChenCountMiYao = fenChenDataManager.GetShanZhiFenChenCountMiYao();

        int shanZhiFenChenCount = (int)IntTool.Parse(shanZhiFenChenCountStr.Replace(shanZhiFenChenCountMiYao, ""));

        if (tween)
        {
            fenChenCountVM.TweenValue(shanZhiFenChenCount, 0.1f);
        }
        else
        {
            fenChenCountVM.SetValue(shanZhiFenChenCount);
        }
    }

    private void RefreshDuiHuanList()
    {
        int loadErrorCode = fenChenDataManager.GetLoadErrorCode();

        // The list shows only for code 0. Any nonzero code shows the failure panel, including
        // codes that match no case below.
        gobjList.SetActiveEx(loadErrorCode == 0);
        gobjLoadFailed.SetActiveEx(loadErrorCode != 0);

        switch (loadErrorCode)
        {
            case -1:
                {
                    ReloadDuiHuanDatas();
                    break;
                }

            case 0:
                {
                    RefreshDuiHuanItem();
                    break;
                }

            case 1:
                {
                    LoadFailed(gameDataService.GetLanguage("FenChenTips_LoadListFailed"));

                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("FenChenTips_LoadListFailed");
                    break;
                }

            case 2:
                {
                    LoadFailed(gameDataService.GetLanguage("NotInternelTips"));

                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_GetIpFailWindows_Info");
                    break;
                }
        }
    }

    private void RefreshDuiHuanItem()
    {
        // The value from GetEndTime, after JieFaLaoChang, is used as a DateTime tick count. When
        // the countdown finishes it calls ReloadDuiHuanDatas.
        DateTime xinJieStartTime = new DateTime(FaLaoHuHang.JieFaLaoChang(fenChenDataManager.GetEndTime()));
        daoJiShi.enabled = true;
        daoJiShi.StartRefreshDaoJiShi(xinJieStartTime, ReloadDuiHuanDatas);
        daoJiShi.SetActiveEx(true);

        string yiDuiHuanList = fenChenDataManager.GetYiDuiHuanList();
        // Null becomes "" so the IndexOf checks below never run on null.
        if (string.IsNullOrEmpty(yiDuiHuanList))
        {
            yiDuiHuanList = "";
        }
        else
        {
            yiDuiHuanList = FaLaoHuHang.JieFaLaoZi(yiDuiHuanList);
        }

        string miYao = fenChenDataManager.GetCurDuiHuanConfigMiYao();

        int count = mDuiHuanDatas.Count;
        // Iterates UI slots, not data. With 6 slots and 4 entries, slots 4 and 5 are hidden, and
        // entries beyond the slot count are never shown.
        for (int i = 0; i < duiHuanItemList.Count; i += 1)
        {
            FenChenDuiHuanItemUIViewModel item = duiHuanItemList[i];
            if (i < count)
            {
                FenChenDuiHuanData data = mDuiHuanDatas[i];

                item.SetDuiHuanItem(data, OnClickDuiHuan, SrtAndBackBtnCallback);

                string rewardType = QiaoGeNiuBi.LianHuaQingWenstr(data.RewardType).Replace(miYao, "");

                GoodsInfo goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(rewardType);

                // An item counts as got if the statistics service reports its goods as owned;
                // otherwise its id must appear in the stored list.
                if (gameStatisticsService.isYYHaoinfo(goodsInfo, false))
                {
                    item.SetIsGot(true);
                }
                else
                {
                    item.SetIsGot(yiDuiHuanList.IndexOf(data.DuiHuanId) >= 0);
                }

                item.ShowView(true);
            }
            else
            {
                item.HideView();
            }
        }
    }

    private void ReloadDuiHuanDatas()
    {
        // Started by name, so StopAllCoroutines in ClickClose cancels a pending reload.
        StartCoroutine("DelayReload");
    }

    /// <summary>
    /// Static, so the count is shared by all instances, and this class never resets it.
    /// </summary>
    private static int reloadTimes = 0;

    private IEnumerator DelayReload()
    {
        // The first five calls reload; from the sixth on, the failure text and popup show instead.
        if (reloadTimes < 5)
        {
            reloadTimes++;

            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);

            // The failure panel shows the reload text during the two-second wait.
            LoadFailed(gameDataService.GetLanguage("FenChenTips_Reload"));

            yield return new WaitForSecondsRealtime(2);

            // The callback re-enters RefreshDuiHuanList, which can schedule another reload if the
            // code is still -1.
            fenChenDataManager.ReloadDuiHuanDatas(() =>
            {
                RefreshDuiHuanList();

                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            });
        }
        else
        {
            LoadFailed(gameDataService.GetLanguage("FenChenTips_LoadListFailed"));

            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("FenChenTips_LoadListFailed");
        }
    }

    /// <summary>
    /// Shows the panel and text and hides the spinner; it does not hide gobjList.
    /// </summary>
    private void LoadFailed(string tips)
    {
        gobjLoadFailed.SetActiveEx(true);
        labLoadFailedTips.SetTextEx(tips);

        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
    }

    private void OnClickDuiHuan(FenChenDuiHuanItemUIViewModel item)
    {
        string shanZhiFenChenCountStr = fenChenDataManager.GetShanZhiFenChenCount();
        shanZhiFenChenCountStr = QiaoGeNiuBi.LianHuaQingWenstr(shanZhiFenChenCountStr);

        string shanZhiFenChenCountMiYao = fenChenDataManager.GetShanZhiFenChenCountMiYao();

        // Same count derivation as RefreshFenChenCount, repeated here so the check uses the
        // current stored value.
        int shanZhiFenChenCount = (int)IntTool.Parse(shanZhiFenChenCountStr.Replace(shanZhiFenChenCountMiYao, ""));


        string curDuiHuanConfigMiYao = fenChenDataManager.GetCurDuiHuanConfigMiYao();
        // The cost goes through the same steps but is stripped with the config key, not the count
        // key.
        int duiHuanCount = (int)IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(item.CurData.DuiHuanCost).Replace(curDuiHuanConfigMiYao, ""));
        // Equality suffices: a count of 50 pays for a cost of 50.
        if (shanZhiFenChenCount >= duiHuanCount)
        {
            string rewardType = QiaoGeNiuBi.LianHuaQingWenstr(item.CurData.RewardType).Replace(curDuiHuanConfigMiYao, "");

            GoodsInfo goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(rewardType);
            bool isGot = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(goodsInfo, false);

            if (!isGot)
            {
                string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                // Without a user id the string for BoJiBan cannot be built, so the claim stops
                // before anything changes.
                if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
                {
                    Debug.LogError("代码错误UDERID为空无法加密");
                    return;
                }

                string yiDuiHuanList = fenChenDataManager.GetYiDuiHuanList();

                if (!string.IsNullOrEmpty(yiDuiHuanList))
                {
                    yiDuiHuanList = FaLaoHuHang.JieFaLaoZi(yiDuiHuanList);

                    // Second guard: an id already in the stored list blocks a repeat claim even if
                    // the statistics service says not owned.
                    isGot = yiDuiHuanList.IndexOf(item.CurData.DuiHuanId) >= 0;
                }

                if (!isGot)
                {
                    // For user "abc" and cost 30 this gives "abc-30"; the negative amount makes
                    // AddShanZhiFenChenCount deduct.
                    string miYao = string.Format("{0}{1}", userId, -duiHuanCount);
                    miYao = QiaoGeNiuBi.BoJiBan(miYao);

                    fenChenDataManager.AddShanZhiFenChenCount(miYao, "FenChenDuiHuanManager", rewardType, false);

                    // The id is appended with a trailing comma, and the whole list goes through
                    // JiaFaLao before SetYiDuiHuan stores it.
                    yiDuiHuanList += item.CurData.DuiHuanId + ",";
                    fenChenDataManager.SetYiDuiHuan(FaLaoHuHang.JiaFaLao(yiDuiHuanList), false);

                    string rewardCount = QiaoGeNiuBi.LianHuaQingWenstr(item.CurData.RewardCount).Replace(curDuiHuanConfigMiYao, "");
                    // The count label and the got mark refresh only in the callback, after the
                    // reward display.
                    chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(
                        new JinxReward()
                        {
                            rewardType = rewardType,
                            rewardCount = (int)IntTool.Parse(rewardCount)
                        },
                        () =>
                        {
                            RefreshFenChenCount(true);

                            item.SetIsGot(true);
                        },
                        GetRewardWay.Normal
                        );


                    // Logged right after the reward display starts, without waiting for its
                    // callback.
                    FlurryStatisticsGame.BlackAShop_ChangeReward(rewardType, duiHuanCount);
                }
            }
        }
        else
        {
            // Shown when the count is below the cost; nothing changes.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("FenChenTips_FenChenBuZu");
        }
    }

    private void ClickClose()
    {
        // Stops coroutines first so a pending DelayReload cannot run on the destroyed object.
        StopAllCoroutines();
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow();
        }
        GameObject.Destroy(this.gameObject);
    }

    private void NotNetworkRecheckDuiHuanList()
    {
        ReloadDuiHuanDatas();
    }
}
