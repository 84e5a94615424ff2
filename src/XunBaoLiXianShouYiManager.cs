/*
 * Shows the offline earnings window: counts per Yu kind, the time actually credited, and how much
 * of the total offline time that covers. InitLiXianShouYiWindow must run first to bind each Yu
 * config to a child item by position. ShowLiXianShouYiWindow fills the items, computes the
 * credited time and registers CloseWindow with AlneNorADManager. CloseWindow runs the close
 * callback and then hands the stored rewards to the confirm callback.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class XunBaoLiXianShouYiManager : MonoBehaviour {
    [SerializeField] Transform listParent;
    [SerializeField] UILabel labLiXianShouYiTime;
    [SerializeField] UILabel labLiXianTotalTime;
    [SerializeField] UISlider sliLiXianTime;
    [SerializeField] GameObject gobjShouYiTips;

    Action mOnCloseWindow;
    Dictionary<string, XunBaoLiXianShouYiItemUIViewModel> itemsCache;

    Action<List<XunBaoGuaJiReward>> mOnComfirmLiXianReward;
    List<XunBaoGuaJiReward> mLiXianRewards;
    bool mIsShowing;

    /// <summary>
    /// Looked up from the service factory on every access rather than cached.
    /// </summary>
    XunBaoDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    public void InitLiXianShouYiWindow(Action onCloseWindow) {
        mOnCloseWindow = onCloseWindow;
        itemsCache = new Dictionary<string, XunBaoLiXianShouYiItemUIViewModel>();
        var configList = dataManager.GetYuConfigs();
        for (int i = 0; i < configList.Count; i++) {
            var config = configList[i];
            // The i-th config is bound to the i-th child, so listParent needs at least as many
            // children as there are configs.
            var item = listParent.GetChild(i).GetComponent<XunBaoLiXianShouYiItemUIViewModel>();
            item.InitItem(config);
            // Dictionary.Add throws ArgumentException if a YuId repeats.
            itemsCache.Add(config.YuId, item);
        }
    }

    public void ShowLiXianShouYiWindow(List<XunBaoGuaJiReward> liXianShouYi, long liXianShouYiTime, long liXianTotalTime, Action<List<XunBaoGuaJiReward>> onComfirmLiXianReward) {
        mLiXianRewards = liXianShouYi;
        mOnComfirmLiXianReward = onComfirmLiXianReward;
        SetYuCount(liXianShouYi, out var YuCount, out var RealAddYuCount);

        // Scales the offline time by the share of Yu actually added. For example, 3,600,000 with
        // 200 total and 50 added gives 900,000.
        long liXianRealTime = (liXianShouYiTime * RealAddYuCount) / YuCount;
        SetLiXianShouYiTime(liXianRealTime, liXianTotalTime);
        gameObject.SetActive(true);
        mIsShowing = true;
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void SetLiXianShouYiTime(long liXianRealTime, long liXianTotalTime) {
        // When the credited time covers the whole total, only the tips object is hidden. Example:
        // 900,000 of 3,600,000 shows 15m0s earned, 45m0s left and a slider at 0.25.
        if (liXianRealTime >= liXianTotalTime) {
            gobjShouYiTips.SetActive(false);
        }
        else {
            labLiXianShouYiTime.SetTextEx(GetLeiJiTimeGeShi(liXianRealTime));
            labLiXianTotalTime.SetTextEx(GetLeiJiTimeGeShi(liXianTotalTime - liXianRealTime));
            float sliValue = Convert.ToSingle((double)liXianRealTime / liXianTotalTime);
            sliLiXianTime.SetValueEx(sliValue);
            gobjShouYiTips.SetActive(true);
        }
    }

    private void SetYuCount(List<XunBaoGuaJiReward> liXianShouYi, out int YuCount, out int RealAddYuCount) {
        foreach (var item in itemsCache.Values) {
            // Clearing first stops counts from an earlier showing from adding up.
            item.ClearYuCount();
        }
        YuCount = 0;
        RealAddYuCount = 0;
        for (int i = 0; i < liXianShouYi.Count; i++) {
            var reward = liXianShouYi[i];
            // A reward whose YuId was not registered in InitLiXianShouYiWindow makes the indexer
            // throw KeyNotFoundException.
            itemsCache[reward.YuId].AddYuCount(reward.RealAddYuCount);
            YuCount += reward.YuCount;
            RealAddYuCount += reward.RealAddYuCount;
        }
    }

    /// <summary>
    /// The input is in milliseconds. Hours are shown with minutes, and anything under an hour is
    /// shown as minutes with seconds. For example, 3,725,000 gives 1h2m and 125,000 gives 2m5s.
    /// </summary>
    private string GetLeiJiTimeGeShi(long leiJiHaoMiao) {
        int leiJiMiao = (int)(leiJiHaoMiao / 1000);
        int h = leiJiMiao / 3600;
        int m = (leiJiMiao % 3600) / 60;
        int s = (leiJiMiao % 3600) % 60;
        if (h != 0) {
            return $"{h}h{m}m";
        }
        else {
            return $"{m}m{s}s";
        }
    }

    public void CheckNeedCloseWindow() {
        // The flag stops the callbacks from firing again when the window is already closed.
        if (mIsShowing) {
            CloseWindow();
        }
    }

    private void CloseWindow() {
        mOnCloseWindow?.Invoke();
        mOnComfirmLiXianReward?.Invoke(mLiXianRewards);
        gameObject.SetActive(false);
        mIsShowing = false;
    }
}
