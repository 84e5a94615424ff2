/*
 * Home page of the feature, combining the badge manager and the task-list manager. Experience from
 * claimed tasks goes into the badge's queued tween, and level-ups flow back as task-list
 * refreshes. It tracks whether the current level is the last one, and shows the max-level tip only
 * then and only when both the normal and challenge lists are empty. InitManager must run before
 * ShowHomePage, because the experience bars read level data that InitManager loads.
 */
using System;
using System.Collections;
using BrireRel;
using UnityEngine;

public class LieLiHomeManager : MonoBehaviour
{
    [SerializeField]
    private LeiLiHuiZhangManager huiZhangManager;

    [SerializeField]
    private LeiLiRenWuLieBiaoManager renWuLieBiaoManager;

    [SerializeField]
    private Animation jinChangAnimation;

    [SerializeField]
    private GameObject maxLevelTips;

    private Action mOnGroupUpSuccessCallback;

    /// <summary>
    /// Updated by the level-up callback, which reports whether the new level has no next node.
    /// </summary>
    private bool isLastLeiLi;

    protected LeiLiAllDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory ().GetLeiLiDataManager ();

    public void InitManager (Action onGroupUpSuccessCallback, Action<int> onClickHuiZhang, Action<int, int> onLingQuRewardSuccess, Action<JumpWay, Hashtable> onTryJump, Action onGetWeekRewardSuccess, Action backBtnDo, Action<YueKaState> onBuyYueKaSuccess)
    {
        mOnGroupUpSuccessCallback = onGroupUpSuccessCallback;
        huiZhangManager.InitManager (OnGroupUpSuccess, onClickHuiZhang, onLingQuRewardSuccess, onGetWeekRewardSuccess);
        renWuLieBiaoManager.InitRenWuList (OnCompleteRenWu, onTryJump, backBtnDo, onBuyYueKaSuccess);
        renWuLieBiaoManager.SetActiveEx (true);
        isLastLeiLi = dataManager.GetCurLinkedLeiLiConfigData ().Next == null;
        // Checked after the lists are filled, because the tip reads whether they are empty.
        CheckNeedShowCompleteLeiLiTips ();
    }

    private void OnCompleteRenWu (int addExp)
    {
        huiZhangManager.TweenAddExp (addExp);
        // The tip is rechecked after every claimed task.
        CheckNeedShowCompleteLeiLiTips ();
    }

    private void CheckNeedShowCompleteLeiLiTips ()
    {
        maxLevelTips.SetActiveEx (isLastLeiLi && renWuLieBiaoManager.IsCompleteNormalRenWu () && renWuLieBiaoManager.IsCompleteTiaoZhanRenWu ());
    }

    private void OnGroupUpSuccess (bool isLast)
    {
        isLastLeiLi = isLast;
        mOnGroupUpSuccessCallback?.Invoke ();
        renWuLieBiaoManager.OnGroupUpSuccess ();
    }

    public void ShowHomePage (bool needPlayAnimation)
    {
        gameObject.SetActive (true);
        if (needPlayAnimation)
        {
            jinChangAnimation.Play ("HuiZhangIN");
        }
        huiZhangManager.InitExpJinDu ();
    }

    private void OnStartHuiZhangInDongHua ()
    {
        // isFreeze is accessed through the type, so the freeze applies to every MyButton, not only
        // this page, until the finish hook clears it.
        MyButton.isFreeze = true;
    }

    private void OnFinishHuiZhangInDongHua ()
    {
        MyButton.isFreeze = false;
    }

    public void HideHomePage ()
    {
        // Stops both bar tweens before hiding, so they do not keep running while the page is
        // hidden.
        huiZhangManager.KillExpTweener ();
        gameObject.SetActive (false);
    }

    public void ResetPosition ()
    {
        renWuLieBiaoManager.ResetPosition ();
    }

    public void SetIsInWeekRewardGuide (bool isGuide)
    {
        huiZhangManager.SetIsInWeekRewardGuide (isGuide);
    }

    public void SetIsInHuiZhangLieBiaoGuide (bool isGuide)
    {
        huiZhangManager.SetIsInHuiZhangLieBiaoGuide (isGuide);
    }
}
