/*
 * Shows progress toward the next reward of a level config. It takes the index after the last
 * claimed reward, shows that reward's items or, when it has none, a button for the next node's
 * config. Experience tweens are capped at that reward's cost. ClickGetReward passes the reward
 * config to the owner unless the bar is still filling. RefreshCurJinDuReward moves to the
 * following reward and restarts the bar at zero.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LeiLiJinDuRewardUIView))]
public class LeiLiJinDuRewardUIViewModel : ViewModeBase<LeiLiJinDuRewardUIView>
{
    private int             mTargetExp = 1;
    private int             expTweenValue = 0;

    private BindableProperty<float> mCurExp = new BindableProperty<float>(true);

    [SerializeField]
    private AnimationCurve          curve          = null;

    [SerializeField]
    private GoodsInfoItemManager    jinDuReward    = null;

    [SerializeField]
    private HuiZhangUIViewModel     shengJiBtn     = null;

    private Tweener expTweener;
    private LeiLiAllDataManager leiLiDataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager(); }
    }
    private Action<LeiLiRewardConfig> mOnClickGetReward;

    private LeiLiRewardConfig mCurRewardConfig;

    private void OnDestroy()
    {
        expTweener.Kill(false);
    }
    
    public void InitJinDuReward(LinkedListNode<LeiLiConfigData> leiLiConfig, int curExp,
     Action<LeiLiRewardConfig> onClickGetReward)
    {
        mOnClickGetReward = onClickGetReward;

        RefreshRewardJinDuUi(leiLiConfig);
        
        // curExp is clamped so the bar starts no higher than the cost: 150 against a cost of 100
        // starts at 100.
        mTargetExp = mCurRewardConfig.JingYanCost.JieFaLaoZheng();
        if (curExp > mTargetExp)
        {
            curExp = mTargetExp;
        }

        expTweenValue = curExp;
        mCurExp.AddEvent((x) =>
        {
            mUIView.SetCurExp(x, mTargetExp);
        }, true);

        mCurExp.Value = expTweenValue;
    }

    private void RefreshRewardJinDuUi(LinkedListNode<LeiLiConfigData> leiLiConfig)
    {
        int curGetRewardXuHaoInt = leiLiDataManager.GetCurGetRewardXuHaoMi().JieFaLaoZheng();

        // The entry after the last claimed index is used, passed through JiaFaLao as the key.
        mCurRewardConfig = leiLiConfig.Value.RewardConfigs[(curGetRewardXuHaoInt + 1).JiaFaLao()];
        mTargetExp = mCurRewardConfig.JingYanCost.JieFaLaoZheng();
        mUIView.SetIsBigReward(mCurRewardConfig.isBigReward);
        // A reward without items is a level-up step: shengJiBtn shows the next node's config, or
        // hides when this node is the last.
        if (mCurRewardConfig.Reward == null)
        {
            jinDuReward.SetActiveEx(false);

            if (leiLiConfig.Next == null)
            {
                shengJiBtn.HideView();
            }
            else
            {
                shengJiBtn.RefreshHuiZhangUi(leiLiConfig.Next.Value);
                shengJiBtn.ShowView(true);
            }
        }
        else
        {
            shengJiBtn.HideView();

            // The reward goes through CheckCountryLevelReward before it is displayed.
            JinxReward config = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CheckCountryLevelReward(mCurRewardConfig.Reward);

            jinDuReward.SetRewardInfo(config);
            jinDuReward.SetActiveEx(true);
        }
    }

    public void TweenAddExp(int addExp, float time)
    {
        // Once the bar is full, further experience is ignored and no tween starts.
        if (expTweenValue >= mTargetExp)
        {
            return;
        }

        KillTweener(true);

        int modifyAddExp = addExp;
        // Overflow is trimmed and the time is cut to match: at 80 of 100, adding 50 over 1 second
        // adds 20 in 0.4 seconds.
        if (addExp > mTargetExp - expTweenValue)
        {
            modifyAddExp = mTargetExp - expTweenValue;
            time = time * modifyAddExp / addExp;
        }

        expTweenValue += modifyAddExp;
        expTweener = mCurExp.TweenValue(expTweenValue, time)
            .SetEase(curve)
            .OnComplete(() =>
            {
                mCurExp.Value = expTweenValue;
            });
    }

    public void KillTweener(bool needSetValue = true)
    {
        if (expTweener.IsActive() && expTweener.IsPlaying())
        {
            expTweener.Kill(false);
            if (needSetValue)
            {
                mCurExp.Value = expTweenValue;
            }
        }
    }

    public void RefreshCurJinDuReward(LinkedListNode<LeiLiConfigData> leiLiConfig)
    {
        // No need to set the value first, since the bar restarts at 0 for the new reward.
        KillTweener(false);
        RefreshRewardJinDuUi(leiLiConfig);
        expTweenValue = 0;
        mCurExp.Value = 0;
    }

    public void TweenExpToCurValue(int curExp, float time)
    {
        // Duration follows the fraction of the bar filled: curExp 150, cost 100 and time 3 give a
        // duration of 2, and curExp 50 gives 1.5.
        if(curExp > mTargetExp)
        {
            expTweenValue = mTargetExp;
            time = time * mTargetExp / curExp;
        }
        else
        {
            expTweenValue = curExp;
        }
        float r = (float)expTweenValue / mTargetExp;
        expTweener = mCurExp.TweenValue(expTweenValue, r * time)
            .SetEase(curve);
    }

    private void ClickGetReward()
    {
        // Claims are ignored while a tween is playing and the shown value is below the cost.
        if (expTweener.IsActive() && expTweener.IsPlaying() && mCurExp.Value < mTargetExp)
        {
            return;
        }

        mOnClickGetReward?.Invoke(mCurRewardConfig);
    }
}
