/*
 * Queues task-completion tips and shows them one at a time, four seconds apart, on one of three
 * views chosen by task type. AddRenWuCompleteTips enqueues a tip and starts
 * LoopShowRenWuCompleteTips only while isRuningQueue is false, so a single loop drains the queue
 * and clears the flag when it empties. HideRenWuCompleteTips, which OnDisable also runs, drops
 * pending tips, stops the loop and hides all three views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBattleRenWuTipsManager : MonoBehaviour
{
    [SerializeField] private LeiLiBattleRenWuItemUIViewModel DailyRenWuTipsVM, NormalRenWuTipsVM, TiaoZhanRenWuTipsVM;
    public void HideRenWuCompleteTips()
    {
        // The flag must be cleared along with stopping the coroutine; otherwise later
        // AddRenWuCompleteTips calls would enqueue tips but never start a new loop.
        isRuningQueue = false;
        QueueRenWuDoneTipsData = new Queue<BattleShowRenWuCompleteTipsData>();
        StopAllCoroutines();
        DailyRenWuTipsVM.HideView();
        NormalRenWuTipsVM.HideView();
        TiaoZhanRenWuTipsVM.HideView();
    }
    const float ShowSigleJianGe = 4;
    bool isRuningQueue = false;
    Queue<BattleShowRenWuCompleteTipsData> QueueRenWuDoneTipsData = new Queue<BattleShowRenWuCompleteTipsData>();
    //每4秒执行一次，因为播放动画的关系
    public void AddRenWuCompleteTips(LeiLiRenWuType renWuType, LeiLiRenWuConfigData curRenWuConfig)
    {
        BattleShowRenWuCompleteTipsData newAnim = new BattleShowRenWuCompleteTipsData();
        newAnim.RenWuType = renWuType;
        newAnim.LeiLiRenWuConfig = curRenWuConfig;
        QueueRenWuDoneTipsData.Enqueue(newAnim);
        if (!isRuningQueue)
        {
            isRuningQueue = true;
            // Started by name, and StopAllCoroutines in HideRenWuCompleteTips and OnDestroy ends
            // it. Example: three tips added together show at 0s, 4s and 8s, and the flag clears at
            // 12s.
            StartCoroutine(nameof(LoopShowRenWuCompleteTips));
        }
    }




    IEnumerator LoopShowRenWuCompleteTips()
    {
        while (QueueRenWuDoneTipsData.Count > 0)
        {
            var curDataReadyToShow = QueueRenWuDoneTipsData.Dequeue();
            ShowCompleteTips(curDataReadyToShow);
            // The wait follows every tip, including a type that ShowCompleteTips ignores, so such
            // an entry still takes a four-second slot.
            yield return new WaitForSeconds(ShowSigleJianGe);
        }
        isRuningQueue = false;
    }

    void ShowCompleteTips(BattleShowRenWuCompleteTipsData curData)
    {
        switch (curData.RenWuType)
        {
            case LeiLiRenWuType.Daily:
                DailyRenWuTipsVM.SetRenWuConfig(curData.LeiLiRenWuConfig);
                // Hiding before showing makes a view already on screen go through ShowView again
                // with the new config.
                DailyRenWuTipsVM.HideView();
                DailyRenWuTipsVM.ShowView();
                break;
            case LeiLiRenWuType.Normal:
                NormalRenWuTipsVM.SetRenWuConfig(curData.LeiLiRenWuConfig);
                NormalRenWuTipsVM.HideView();
                NormalRenWuTipsVM.ShowView();
                break;
            case LeiLiRenWuType.TiaoZhan:
                TiaoZhanRenWuTipsVM.SetRenWuConfig(curData.LeiLiRenWuConfig);
                TiaoZhanRenWuTipsVM.HideView();
                TiaoZhanRenWuTipsVM.ShowView();
                break;
            default:
                break;
        }

    }

    void HideRenWuTipsVM(LeiLiRenWuType curRenWuType)
    {
        switch (curRenWuType)
        {
            case LeiLiRenWuType.Daily:
                DailyRenWuTipsVM.HideView();
                break;
            case LeiLiRenWuType.Normal:
                NormalRenWuTipsVM.HideView();
                break;
            case LeiLiRenWuType.TiaoZhan:
                TiaoZhanRenWuTipsVM.HideView();
                break;
            default:
                break;
        }
    }

    private void OnDisable()
    {
        HideRenWuCompleteTips();
    }

    void OnDestroy()
    {
        isRuningQueue = false;
        StopAllCoroutines();
    }
}

public class BattleShowRenWuCompleteTipsData
{
    public LeiLiRenWuType RenWuType;
    public LeiLiRenWuConfigData LeiLiRenWuConfig;
}
