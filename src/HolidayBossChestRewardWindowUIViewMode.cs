/*
 * Runs the reward window that reveals chest rewards one by one. OnInite indexes the child entries
 * under listParent by a key built from their icon sprite name, SetRewards supplies counts by that
 * key, and AutoRefreshData hides every entry and queues the matching ones. After the window shows,
 * a coroutine places and shows queued entries at intervals, and confirming closes the window only
 * after the reveal has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BrireRel;

/// <summary>
/// 奖励窗口界面
/// </summary>
public class HolidayBossChestRewardWindowUIView : ViewBase
{
    public Transform listParent;
}
/// <summary>
/// 奖励窗口界面
/// </summary>
public class HolidayBossChestRewardWindowUIViewMode : ViewModeBase<HolidayBossChestRewardWindowUIView>
{
    //Data
    private Dictionary<string, HolidayBossChestRewardItemMode> mItems;
    private List<HolidayBossChestRewardItemMode> NeedShowItem = new List<HolidayBossChestRewardItemMode>();
    private Dictionary<string, JinxReward> rewards;
    //Action
    private Action mOnCloseWindow;

    private bool mOnShowingReward = false;

    public override void AutoRefreshData()
    {
        if (rewards == null)
        {
            return;
        }
        NeedShowItem.Clear();
        // Every entry is hidden here; entries without a matching reward stay hidden, and queued
        // ones reappear in DelayShowItems.
        foreach (var item in mItems)
        {
            var realItem = item.Value;
            if (rewards.TryGetValue(item.Key, out var reward))
            {
                realItem.SetItemCount(reward.rewardCount);
                NeedShowItem.Add(realItem);
            }
            realItem.HideView();
        }
    }

    protected override void OnAfterShowView()
    {
        // Both calls use the method name, so showing the window again restarts the reveal instead
        // of running two at once.
        StopCoroutine(nameof(DelayShowItems));
        StartCoroutine(nameof(DelayShowItems));
        AlneNorADManager. SetonClickAndBackBth(ComfirmReward);
    }

    /// <summary>
    /// 展示奖励列表
    /// </summary>
    private System.Collections.IEnumerator DelayShowItems()
    {
        mOnShowingReward = true;
        const int row = 5;
        for (int i = 0, length = NeedShowItem.Count; i < length; i++)
        {
            yield return new WaitForSeconds(0.3f);
            // Grid of five columns spaced 90 apart: index 6 gives column 1, row 1, so x = -90 and
            // y = 0.
            NeedShowItem[i].transform.localPosition = new Vector3(-180 + 90 * (i % row), 90 - 90 * (i / row), 0);
            NeedShowItem[i].ShowView();
        }
        mOnShowingReward = false;
    }
    protected override void OnInite()
    {
        mItems = new Dictionary<string, HolidayBossChestRewardItemMode>();
        for (int i = 0, length = mUIView.listParent.childCount; i < length; i++)
        {
            var item = mUIView.listParent.GetChild(i).GetComponent<HolidayBossChestRewardItemMode>();
            // Keys must match those in the rewards dictionary; a duplicate sprite name keeps the
            // first entry and logs an error.
            string key = "JokerBossBomb" + item.IconSprName;
            if (!mItems.ContainsKey(key))
            {
                mItems.Add(key, item);
            }
            else
            {
                Debug.LogError("已经加载了Key===" + key);
            }
        }
    }
    protected override void OnRest()
    {
        rewards = null;
    }
    public void SetRewards(Dictionary<string, JinxReward> rewards)
    {
        this.rewards = rewards;
    }
    public void SetOnCloseWindow(Action callBack)
    {
        mOnCloseWindow = callBack;
    }
    private void ComfirmReward()
    {
        if (mOnShowingReward)
        {
            return;
        }
        HideView();
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow();
            // Cleared so the callback fires at most once per SetOnCloseWindow.
            mOnCloseWindow = null;
        }
    }
}
