/*
 * Shows the results of a ten-draw. At init it creates one item manager for each child of
 * jiangLiParent and registers two events on the "10LianCHou" clip. The first event reveals the
 * items. The second either starts opening them automatically when skipping is on, or shows the
 * open-all button. curNotOpenJiangLiIndex holds the unopened indices; clicks remove entries from
 * it, and the open-all coroutine picks random entries until it is empty. A big reward pauses that
 * coroutine for the full-screen presentation and restarts it afterwards. Once every item reports
 * that its animation has finished, the return and review buttons appear.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 10连抽奖励展示管理器
/// </summary>
public class HeiDongShowTenJiangLiManager : HeiDongShowJiangLiManagerBase
{
    [SerializeField] GameObject gobjOpenAll;

    /// <summary>
    ///  动画事件控制器
    /// </summary>
    [SerializeField] BrireRel.AnimationEventControl animaEevnt;

    /// <summary>
    /// Filled inside the AddChildEx callbacks, so its order follows the order in which those
    /// callbacks run.
    /// </summary>
    List<HeiDongKaiJiangItemManager> TenJiangLiList;
    bool mIsStartAutoOpenAll;
    /// <summary>
    /// Count of items that have finished all their animations, compared against the list size.
    /// </summary>
    int mIsFinishAllItemCount;
    System.Action<HeiDongKaiJiangRewardData, System.Action> mStartQuanPingKaiJiang;
    /// <summary>
    /// Indices of items not yet opened. OnClickJiangLi removes entries, and StartOpenAll reads
    /// them.
    /// </summary>
    List<int> curNotOpenJiangLiIndex = new List<int>();


    protected override void OnInitJiangLiManager(System.Action<HeiDongKaiJiangRewardData, System.Action> startQuanPingKaiJiang)
    {
        mStartQuanPingKaiJiang = startQuanPingKaiJiang;
        TenJiangLiList = new List<HeiDongKaiJiangItemManager>();
        for (int i = 0; i < jiangLiParent.childCount; i++)
        {
            jiangLiParent.GetChild(i).AddChildEx<HeiDongKaiJiangItemManager>(rewardItemPrefabPath, temp =>
            {
                temp.InitKaiJiangItem(OnClickJiangLi, ItemOnFinishAllDongHua, StartQuanPingKaiJiang, OnClickShowOriginalReward);
                TenJiangLiList.Add(temp);
            });
        }
        animaEevnt.IniteAnimaitonEvent(OnStartShowReward, "10LianCHou", 0.02f);
        animaEevnt.IniteAnimaitonEvent(OnFinishShowReward, "10LianCHou", -1f);
    }

    public async Task RefreshJiangLi(List<HeiDongKaiJiangRewardData> configs)
    {
        // Both trackers are reset for the new draw. configs must have at least as many entries as
        // TenJiangLiList, or indexing throws.
        curNotOpenJiangLiIndex.Clear();
        mIsFinishAllItemCount = 0;
        for (int i = 0; i < TenJiangLiList.Count; i++)
        {
            // Items are refreshed one after another, and each index is recorded as unopened only
            // after its refresh completes.
            await TenJiangLiList[i].RefreshJiangLi(i, configs[i]);
            curNotOpenJiangLiIndex.Add(i);
        }
    }


    public void RecycleItemModel()
    {
        for (int i = 0; i < TenJiangLiList.Count; i++)
        {
            TenJiangLiList[i].RecycleItemModel();
        }
    }

    /// <summary>
    /// 展示奖励
    /// </summary>
    public override void ShowJiangLiManager()
    {
        base.ShowJiangLiManager();
        gobjOpenAll.SetActive(false);
        jiangLiParent.gameObject.SetActive(false);
        // Auto-open is cleared on every show, so a big reward from the previous draw cannot
        // restart the coroutine.
        mIsStartAutoOpenAll = false;
    }

    /// <summary>
    /// 展示返回按钮
    /// </summary>
    protected override void ShowReturnBtn()
    {
        base.ShowReturnBtn();
        for (int i = 0; i < TenJiangLiList.Count; i++)
        {
            TenJiangLiList[i].ShowGobjReviewRewardBtn(true);
        }
    }

    void OnClickJiangLi(int index)
    {
        curNotOpenJiangLiIndex.Remove(index);
        // When the last unopened item goes, the open-all button is hidden because it has nothing
        // left to do.
        if (curNotOpenJiangLiIndex.Count <= 0)
        {
            gobjOpenAll.SetActive(false);
        }
    }

    void ItemOnFinishAllDongHua()
    {
        mIsFinishAllItemCount++;
        // When the count reaches the number of items, the return button shows.
        if (mIsFinishAllItemCount >= TenJiangLiList.Count)
        {
            ShowReturnBtn();
        }
    }

    void OnStartShowReward()
    {
        this.jiangLiParent.gameObject.SetActive(true);
    }

    void OnFinishShowReward()
    {
        if (dataManager.GetIsSkipKaiJiangAnima())
        {
            // With skipping on, items open automatically and the player never sees the button.
            StartCoroutine(nameof(StartOpenAll));
        }
        else
        {
            gobjOpenAll.SetActive(true);
        }
    }

    /// <summary>
    /// 点击一键开官
    /// </summary>
    void ClickOpenAll()
    {
        gobjOpenAll.SetActive(false);
        StartCoroutine(nameof(StartOpenAll));
    }


    IEnumerator StartOpenAll()
    {
        mIsStartAutoOpenAll = true;
        for (int i = 0; i < TenJiangLiList.Count; i++)
        {
            // Colliders are turned off so player taps cannot overlap the automatic opening.
            TenJiangLiList[i].EnableBtnCollider(false);
        }
        // The loop ends only because OnClickItem leads to OnClickJiangLi, which removes the chosen
        // index.
        while (curNotOpenJiangLiIndex.Count > 0)
        {
            // Range with integer bounds excludes the maximum, so the pick lies between 0 and Count
            // - 1.
            var index = curNotOpenJiangLiIndex[UnityEngine.Random.Range(0, curNotOpenJiangLiIndex.Count)];
            TenJiangLiList[index].OnClickItem();
            // A realtime wait keeps the 0.05 second pacing independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.05f);
        }
    }

    private void OnDisable()
    {
        // Stops any automatic opening when the object is disabled.
        StopAllCoroutines();
    }

    /// <summary>
    /// 开始全屏开奖动画
    /// </summary>
    void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, System.Action onComfirmDaJiang)
    {
        if (mIsStartAutoOpenAll)
        {
            // Stopping by name works because the coroutine was started with the same string name.
            StopCoroutine(nameof(StartOpenAll));
        }
        mStartQuanPingKaiJiang?.Invoke(data, () =>
        {
            onComfirmDaJiang?.Invoke();
            if (mIsStartAutoOpenAll)
            {
                // Restarts after the big reward is confirmed. The coroutine continues with
                // whatever indices are still unopened.
                StartCoroutine(nameof(StartOpenAll));
            }
        });
    }

    void OnClickShowOriginalReward()
    {
        for (int i = 0; i < TenJiangLiList.Count; i++)
        {
            TenJiangLiList[i].ShowOriginalReward();
        }
    }
}
