/*
 * Coordinates the badge area: the badge view, the experience bar, the reward progress bar and the
 * weekly reward. Experience gains are queued and played one tween at a time, and each tween drives
 * both bars over the same duration. While the level-up animation plays, new gains and clicks on
 * rewards or the badge are ignored. InitManager must run first, because it loads the current level
 * node and its target experience, which InitExpJinDu, the tweens and the click handlers all read.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class LeiLiHuiZhangManager : MonoBehaviour
{
    [SerializeField]
    private LeiLiHuiZhangUIViewModel HuiZhangVM;

    [SerializeField]
    private LeiLiExpUIViewModel expVM;

    [SerializeField]
    private LeiLiJinDuRewardUIViewModel rewardJinDuVM;

    [SerializeField]
    private HuiZhangWeekRewardUIViewModel weekRewardCM;

    /// <summary>
    /// Base tween duration. The reward bar's catch-up tween scales it by the fraction of the level
    /// target reached.
    /// </summary>
    [SerializeField]
    [Range(0.001f, 2f)]
    private float tweenExpTimeBase;

    /// <summary>
    /// Current level node. A null Next marks the last level.
    /// </summary>
    private LinkedListNode<LeiLiConfigData> curHuiZhangData;

    /// <summary>
    /// Gains waiting behind a running tween. isRunning stays true from the first dequeue until the
    /// queue is empty.
    /// </summary>
    private Queue<int> QueueRefreshExp = new Queue<int> ();

    private bool isRunning;

    private int groupUpTargetExp;

    private Action<bool> mOnGroupUpSuccessCallback;

    private Action<int> mClickHuiZhang;

    private Action<int, int> mOnLingQuRewardSuccess;

    /// <summary>
    /// True between the level-up animation's start and finish hooks.
    /// </summary>
    private bool isPlayingGroupUpDongHua;

    private LeiLiAllDataManager leiLiDataManager => JinxServiceFactory.SharedJinxServiceFactory ().GetLeiLiDataManager ();

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();

    public void InitManager (Action<bool> onGroupUpSuccessCallback, Action<int> onClickHuiZhang, Action<int, int> onLingQuRewardSuccess, Action onGetWeekRewardSuccess)
    {
        mOnGroupUpSuccessCallback = onGroupUpSuccessCallback;
        mClickHuiZhang = onClickHuiZhang;
        mOnLingQuRewardSuccess = onLingQuRewardSuccess;
        weekRewardCM.SetGetWeekRewardSuccessCallBack (onGetWeekRewardSuccess);
        weekRewardCM.ShowView ();
        HuiZhangVM.InitHuiZhang (OnStartDongHua, OnFinishGroupDongHua, OnDongHuaChangeHuiZhang, ClickOpenLieBiaoPage);
        // Loads curHuiZhangData and groupUpTargetExp, which every later call depends on.
        RefreshLeiLiShuJu ();
    }

    public void InitExpJinDu ()
    {
        expVM.InitExp (leiLiDataManager.GetCurExp ().JieFaLaoZheng (), groupUpTargetExp);
        rewardJinDuVM.InitJinDuReward (curHuiZhangData, leiLiDataManager.GetCurRewardExp ().JieFaLaoZheng (), ClickGetReward);
    }

    public void KillExpTweener ()
    {
        expVM.KillTweener ();
        rewardJinDuVM.KillTweener ();
    }

    #region 点击升级或奖励脚本

    private void OnStartDongHua ()
    {
        // Stops both bar tweens so neither keeps moving during the level-up animation.
        rewardJinDuVM.KillTweener ();
        expVM.KillTweener ();
        isPlayingGroupUpDongHua = true;
    }

    private void OnFinishGroupDongHua ()
    {
        isPlayingGroupUpDongHua = false;
        // The callback receives true when the new level has no next node.
        mOnGroupUpSuccessCallback?.Invoke (curHuiZhangData.Next == null);
        // Gains still queued are discarded. The full current experience is then replayed as a
        // single gain, and isRunning is set so any later gains queue behind it.
        QueueRefreshExp.Clear ();
        int addExp = leiLiDataManager.GetCurExp ().JieFaLaoZheng ();
        isRunning = true;
        StartAppExp (addExp);
    }

    /// <summary>
    /// Reloads the level node and target experience, then moves both bars onto the new level.
    /// </summary>
    private void OnDongHuaChangeHuiZhang ()
    {
        RefreshLeiLiShuJu ();
        rewardJinDuVM.RefreshCurJinDuReward (curHuiZhangData);
        expVM.OnChangeHuiZhang (groupUpTargetExp);
    }

    /// <summary>
    /// Requires reward experience at least equal to the config's cost; for example, a cost of 100
    /// with 80 available shows the shortage popup. If the data manager reports that a level-up is
    /// possible, only the level-up animation plays. Otherwise the experience bar is paused until
    /// the reward popup closes. The reward bar then tweens over tweenExpTimeBase × current /
    /// target, e.g. 1 × 50 / 200 = 0.25 s.
    /// </summary>
    private void ClickGetReward (LeiLiRewardConfig rewardConfig)
    {
        //播放动画中不能点
        if (isPlayingGroupUpDongHua)
        {
            return;
        }

        int rewardExpCost = rewardConfig.JingYanCost.JieFaLaoZheng ();

        if (leiLiDataManager.GetCurRewardExp ().JieFaLaoZheng () >= rewardExpCost)
        {
            //经验满了直接奖励经验：
            if (leiLiDataManager.GetRewardReturnCanLevelUp ("LeiLiHuiZhangManager", "ClickGetReward"))
            {
                HuiZhangVM.PlayGroupUpAniamtion ();
                return;
            }
            rewardJinDuVM.RefreshCurJinDuReward (curHuiZhangData);
            // Paused here and toggled again when the popup closes, so the two calls pair up.
            expVM.TogglePause ();
            mOnLingQuRewardSuccess?.Invoke (curHuiZhangData.Value.Level, leiLiDataManager.GetCurGetRewardXuHaoMi ().JieFaLaoZheng ());
            JinxReward reward = JinxServiceFactory.SharedJinxServiceFactory ().GetJinxRewardService ().CheckCountryLevelReward (rewardConfig.Reward);

            chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan ("LeiLiHuiZhangManager", "ClickGetReward");
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW (reward, () =>
            {
                int curExp = leiLiDataManager.GetCurRewardExp ().JieFaLaoZheng ();
                float tweenRate = (float) curExp / (float) groupUpTargetExp;
                float tweenTime = tweenExpTimeBase * tweenRate;
                rewardJinDuVM.TweenExpToCurValue (curExp, tweenTime);
                expVM.TogglePause ();
            },
                GetRewardWay.Normal);
        }
        else
        {
            ///弹出气泡：提示需要刷出经验
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey ("LeiLi_ExpBuZuTips");
        }
    }

    public void TweenAddExp (int addExp)
    {
        // Gains that arrive during the level-up animation are dropped, not queued. Otherwise the
        // first gain starts at once and later gains wait in the queue.
        if (isPlayingGroupUpDongHua)
        {
            return;
        }
        QueueRefreshExp.Enqueue (addExp);
        if (!isRunning)
        {
            isRunning = true;
            StartAppExp (QueueRefreshExp.Dequeue ());
        }
    }

    /// <summary>
    /// Restarts the sound and plays the experience tween. The reward bar gets the duration that
    /// tween returns, so both bars finish together. On completion, the next queued gain is chained,
    /// or isRunning is cleared if the queue is empty.
    /// </summary>
    private void StartAppExp (int addExp)
    {
        mAudioService.StopAudio ("SFX_ExpUp");
        mAudioService.PlaytAudio ("SFX_ExpUp", 1, false);
        float expTime = expVM.TweenAddExp (addExp, tweenExpTimeBase, () =>
        {
            if (QueueRefreshExp.Count > 0) //有的话再次触发
                StartAppExp (QueueRefreshExp.Dequeue ());
            else
                isRunning = false;
        });
        rewardJinDuVM.TweenAddExp (addExp, expTime);
    }

    private void RefreshLeiLiShuJu ()
    {
        curHuiZhangData = leiLiDataManager.GetCurLinkedLeiLiConfigData ();
        groupUpTargetExp = curHuiZhangData.Value.TargetExp.JieFaLaoZheng ();
        HuiZhangVM.RefreshHuiZhangUi (curHuiZhangData.Value);
    }

    private void ClickOpenLieBiaoPage ()
    {
        if (isPlayingGroupUpDongHua)
        {
            return;
        }
        // Passes the level minus one, e.g. level 3 sends 2.
        mClickHuiZhang?.Invoke (curHuiZhangData.Value.Level - 1);
    }

    #endregion

    private void OnDestroy ()
    {
        QueueRefreshExp.Clear ();
    }

    public void SetIsInWeekRewardGuide (bool isGuide)
    {
        weekRewardCM.SetIsInGuide (isGuide);
    }

    public void SetIsInHuiZhangLieBiaoGuide (bool isGuide)
    {
        HuiZhangVM.SetIsInGuide (isGuide);
    }
}
