/*
 * Shows score popups stacked downward under one parent. Requests are queued, and a single
 * coroutine takes one every ShowSigleJianGe seconds, gets its prefab from the pool and places it
 * below the entries already shown. One second later the entry moves to the leave parent and the
 * rest slide up. A separate tracked entry can be started, updated in place and removed by hand.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using YooAsset;

public class GameAddScroeListView : ViewBase
{
    /// <summary>
    /// Parent for entries on screen; its child order sets each entry's vertical slot.
    /// </summary>
    [SerializeField] private Transform GetScorePanrent;
    /// <summary>
    /// Removed entries are moved here so they stop counting toward slot indexes.
    /// </summary>
    [SerializeField] private Transform LeaveScorePanrent;

    [CustomLabel("每个分数出现最小间隔", 0f)]
    [SerializeField] private float ShowSigleJianGe = 0.05f;


    [CustomLabel("分数停留显示的时间", 0f)]
    [SerializeField] private float ShowScroeStayTime = 1f;

    [CustomLabel("分数之间的间隔距离", 0f)]
    [SerializeField] private float jianjU = 60;

    /// <summary>
    /// Pending requests, shown in first-in first-out order by LoopShowScore.
    /// </summary>
    private Queue<GameShowAddSroeConfig> AddScorePerbName = new Queue<GameShowAddSroeConfig>();

    /// <summary>
    /// True while LoopShowScore runs, so only one draining coroutine exists at a time.
    /// </summary>
    private bool isRunning = false;
    private System.Action<GameObject, int, bool> ShownAddScroeUICallBack;

    /// <summary>
    /// Handed to each entry when it is created, so set it before showing scores; entries made
    /// earlier keep the old value.
    /// </summary>
    public void SetEndAddScoreShowCallBack(System.Action<GameObject, int, bool> _CallBack)
    {
        ShownAddScroeUICallBack = _CallBack;
    }
    
    
    public void ShowAddScoreUIAutoRemove(string PerfebName, int ShowScore, bool isPefect)
    {
        GameShowAddSroeConfig tempConfig = new GameShowAddSroeConfig();
        {
            tempConfig.PerfebName = PerfebName;
            tempConfig.ShowScore = ShowScore;
            tempConfig.IsPefect = isPefect;
        }

        AddScorePerbName.Enqueue(tempConfig);

        if (!isRunning)
        {
            isRunning = true;
            StartCoroutine(LoopShowScore());
        }
    }

    private IEnumerator LoopShowScore()
    {
        // Count is rechecked on each pass, so requests added while the loop waits are shown by the
        // same run.
        while (AddScorePerbName.Count > 0)
        {
            yield return new WaitForSeconds(ShowSigleJianGe);
            IniteAddScoreUI(AddScorePerbName.Dequeue(), KillMonsterScroeVM =>
            {
                StartCoroutine(LoopLeveScore(KillMonsterScroeVM));
            });
        }
        
        // Cleared only once the queue is empty; the next request then starts a new coroutine.
        isRunning = false;
    }

    private void IniteAddScoreUI(GameShowAddSroeConfig NeedAddShowScoreConfig, System.Action<KillMonsterScoreViewModel> CallBack)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool(NeedAddShowScoreConfig.PerfebName, gameobject =>
        {
            var tempNewEnegyobj = gameobject;
            tempNewEnegyobj.transform.parent = GetScorePanrent;
            tempNewEnegyobj.transform.localScale = Vector3.one;
            if (GetScorePanrent.transform.childCount <= 0)
            {
                tempNewEnegyobj.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                // The new object is already a child here, so childCount - 1 is its own slot: with
                // jianjU 60 the third entry sits at y = -120.
                tempNewEnegyobj.transform.localPosition = new Vector3(0,
                    -jianjU * (GetScorePanrent.transform.childCount - 1), 0);
            }

            tempNewEnegyobj.transform.localEulerAngles = Vector3.zero;
            
            var tempNeedUIscroeShow = tempNewEnegyobj.GetComponent<KillMonsterScoreViewModel>();
            
            tempNeedUIscroeShow.SetAnimiationCallBack(ShownAddScroeUICallBack);
             
            tempNeedUIscroeShow.ShowGetScroe(NeedAddShowScoreConfig.ShowScore,NeedAddShowScoreConfig.IsPefect);
            
            // Runs after the entry is placed and its score set; callers use it to schedule removal
            // or keep a reference.
            CallBack?.Invoke(tempNeedUIscroeShow);
        }, null, null);
    }
    private IEnumerator LoopLeveScore(KillMonsterScoreViewModel needRemoveItem)
    {
        // Each queued entry stays one second from setup before it is removed.
        yield return new WaitForSeconds(1f);
        RemoveAddScore(needRemoveItem);
    }

    public void RemoveAddScore(KillMonsterScoreViewModel needRemoveItem)
    {
        // Reparenting first takes the entry out of the child list, so the loop closes the gap: if
        // the top of three is removed, the other two move to 0 and -60.
        needRemoveItem.transform.parent = LeaveScorePanrent;
        for (int i = 0; i < GetScorePanrent.transform.childCount; i++)
        {
            if (GetScorePanrent.transform.GetChild(i) != null)
            {
                
                DoTween(GetScorePanrent.transform.GetChild(i),-jianjU * i);
            }
        }

        needRemoveItem.PlayFenShuLeave();
    }
    
    void DoTween(Transform Tmep,float Y)
    {
        // Tweens linearly to the target over 0.1 seconds; x and z end at 0.
        DOTween.To(()=> Tmep.localPosition, x => Tmep.localPosition = x, new Vector3(0, Y, 0), 0.1f)
            .SetEase(Ease.Linear);
    }
    
    /// <summary>
    /// Entry from StartShowVelveRenZouBiFenShu, kept outside the queue so it is not removed on a
    /// timer.
    /// </summary>
    private KillMonsterScoreViewModel _velveRenZouBiVM;
    
    public void StartShowVelveRenZouBiFenShu(string PerfebName, int ShowScore, bool isPefect)
    {
        GameShowAddSroeConfig tempConfig = new GameShowAddSroeConfig();
        {
            tempConfig.PerfebName = PerfebName;
            tempConfig.ShowScore = ShowScore;
            tempConfig.IsPefect = isPefect;
        }

        // Shown at once without the queue delay; the reference is stored only when the pool
        // callback runs.
        IniteAddScoreUI(tempConfig, KillMonsterScroeVM =>
        {
            _velveRenZouBiVM = KillMonsterScroeVM;
        });
    }
    public void SetVelveRenZouBiFenShu(int ShowScore)
    {
        if (_velveRenZouBiVM != null)
        {
            // Updates the shown number in place, always with the perfect flag off.
            _velveRenZouBiVM.ShowGetScroe(ShowScore, false);
        }
    }

    public void EndVelveRenZouBiRemoveAddFenShuUi()
    {
        // Moves the tracked entry out and restacks the others; it expects the start call to have
        // stored an entry.
        RemoveAddScore(_velveRenZouBiVM);
    }
}
