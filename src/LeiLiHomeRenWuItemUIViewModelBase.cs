/*
 * Base for a home-screen task item. A bindable finish flag drives the view's button state and is
 * updated whenever task progress is applied. The owner registers callbacks for claiming experience
 * and for jumping to another page. DianJiLingQuAnNiu awards the task's experience, then notifies
 * the owner and the subclass's OnLingQuSuccess. When progress falls short, it shows a tip or asks
 * the owner to jump instead.
 */
using System;
using System.Collections;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public abstract class LeiLiHomeRenWuItemUIViewModelBase<T> : LeiLiRenWuItemUIViewModelBase<T>
    , ILeiLiHomeRenWuItemUIViewModel
    where T : LeiLiHomeRenWuItemUIView
{
    private BindableProperty<bool> isFinish           = new BindableProperty<bool>(true);

    private Action<int> mOnLingQuRenWu;
    private Action<JumpWay, Hashtable> mOnTryJump;

    protected YueKaDataManager yueKaManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
        }
    }

    protected AudioService audioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    public bool IsFinish { get { return isFinish.Value; } }

    public int SortIndex { get { return CurConfig.RenWuId; } }

    protected override void OnInite()
    {
        base.OnInite();

        isFinish.AddEvent(mUIView.SetButtonStatus, true);
    }

    public void SetOnLingQuRenWuCallback(Action<int> onLingQuRenWu)
    {
        mOnLingQuRenWu = onLingQuRenWu;
    }

    public void SetJumpCallback(Action<JumpWay, Hashtable> onTryJump)
    {
        mOnTryJump = onTryJump;
    }

    public override void RefreshRenWuUi()
    {
        base.RefreshRenWuUi();

        mUIView.SetLabExp(CurConfig.Exp.JieFaLaoZheng());
    }

    protected override void SetRenWuJinDu(int curJinDu, int target)
    {
        base.SetRenWuJinDu(curJinDu, target);

        // Progress 3 of 3 or 4 of 3 counts as finished; 2 of 3 does not.
        isFinish.Value = curJinDu >= target;        
    }

    private void DianJiLingQuAnNiu()
    {
        // Both sides pass through JieFaLaoZheng before comparing; progress below target goes to
        // the popup or jump branch.
        if (dataManager.GetRenWuJinDu(CurConfig, renWuType).JieFaLaoZheng() >= CurConfig.TargetCount.JieFaLaoZheng())
        {
            // Reaching the target is not enough: unless the state is Complete, the click does
            // nothing.
            if (dataManager.GetRenWuState(CurConfig, renWuType) == RenWuState.Complete)
            {
                int exp = CurConfig.Exp.JieFaLaoZheng();
                if (renWuType == LeiLiRenWuType.Daily)
                {
                    var curYueKaId = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
                    if (!string.IsNullOrEmpty(curYueKaId))
                    {
                        var curMiYao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
                        // The card id goes through QiaoGeNiuBi.LianHuaQingWenstr, the key from
                        // GetCurYiGouMaiYueKaIdMiYao is removed, and only the last
                        // underscore-separated segment is checked; with no underscore the whole
                        // string is that segment.
                        var yueKaIdStrAry = QiaoGeNiuBi.LianHuaQingWenstr(curYueKaId).Replace(curMiYao, "").Split('_');
                        if (IntTool.Parse(yueKaIdStrAry[yueKaIdStrAry.Length - 1]) == 753)
                        {
                            //双倍月卡
                            exp *= 2;
                        }
                    }
                }

                // The claim is recorded in the data manager before the owner gets the experience
                // amount and the subclass reacts.
                dataManager.GetRenWuExpDo(CurConfig, renWuType);

                mOnLingQuRenWu?.Invoke(exp);

                OnLingQuSuccess();
            }
        }
        else 
        {
            if (CurConfig.jumpPage == JumpWay.GetFuLi)
            {
                // The generic not-complete popup appears only when ShowLeiLiRenWuFinishJieSao
                // returns false.
                if (!JinxCommonPopup.jinxCommonPopupInstance.ShowLeiLiRenWuFinishJieSao(CurConfig.RenWuTargetType))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("TaskTree_NotCompleteTips");
                }
            }
            else
            {
                // The jump gets no extra parameters, only the configured page.
                mOnTryJump?.Invoke(CurConfig.jumpPage, null);
            }
        }
    }
    
    protected abstract void OnLingQuSuccess();
}
