/*
 * Per-role state machine over three state components: normal, fever, and finish. It switches
 * between them when the data manager reports a GuaJi state change. CheckUnlock decides ownership
 * from the role level and pushes it to all three states. It also shows an unlock effect, but only
 * after init has finished. InitRoleStateMachie hides every state and subscribes, and OnCloseEvent
 * unsubscribes, so the two must be paired.
 */
using DG.Tweening;
using UnityEngine;

public class WSPRoleStateMachie : AbsStateMachieBase<WSPRoleZhuangTaiBase>
{
    [SerializeField] protected WSPRoleNromalZhuangTai nromalZhuangTai;
    [SerializeField] protected WSPRoleFeverZhuangTai feverZhuangTai;
    [SerializeField] protected WSPRoleFinishZhuangTai finishZhuangTai;
    [SerializeField] protected GameObject unlockEffect;
    [SerializeField] protected WuSuoPuRoleType roleType;
    [SerializeField] protected Transform getCoinEffectPa;

    /// <summary>
    /// Set only after mIsUnlock.AddEvent, so any OnUnlock call during InitRoleStateMachie never
    /// shows the unlock effect.
    /// </summary>
    private bool isInited = false;
    private BindableProperty<bool> mIsUnlock = new BindableProperty<bool>(true, false);
    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    public void InitRoleStateMachie()
    {
        nromalZhuangTai.gameObject.SetActive(false);
        feverZhuangTai.gameObject.SetActive(false);
        finishZhuangTai.gameObject.SetActive(false);
        unlockEffect.SetActive(false);

        dataManager.RegisterGuaJiStateTypeEvent(OnChangeGuaJiState);
        mIsUnlock.AddEvent(OnUnlock);

        isInited = true;
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterGuaJiStateTypeEvent(OnChangeGuaJiState);
    }

    public void ShowGetCoinEffect(WuSuoPuXinPianType xinPianType, int addCoinBase)
    {
        WuSuoPuRoleGetCoinEffect.ShowAddXinPianEffect(getCoinEffectPa, xinPianType, addCoinBase);
    }

    public void CheckUnlock(int curRoleLevel)
    {
        // This uses the same rule as the LeiJi window: the role's enum value must be below
        // curRoleLevel.
        mIsUnlock.Value = ((int)roleType) < curRoleLevel;
    }

    private void OnUnlock(bool isUnlock)
    {
        // Every state gets the same ownership, so whichever state is active shows the right look.
        nromalZhuangTai.SetOwnState(isUnlock);
        feverZhuangTai.SetOwnState(isUnlock);
        finishZhuangTai.SetOwnState(isUnlock);
        if (isInited && isUnlock)
        {
            unlockEffect.SetActive(true);
        }
    }

    private void OnChangeGuaJiState(WuSuoPuGuaJiState state)
    {
        switch (state)
        {
            // Fever and Ten share the fever state. GuaJi states not listed in the switch leave the
            // current state unchanged.
            case WuSuoPuGuaJiState.GuaJi:
                SwichZhuanTai(nromalZhuangTai);
                break;
            case WuSuoPuGuaJiState.Fever:
            case WuSuoPuGuaJiState.Ten:
                SwichZhuanTai(feverZhuangTai);
                break;
            case WuSuoPuGuaJiState.Finish:
                SwichZhuanTai(finishZhuangTai);
                break;
        }
    }
}
