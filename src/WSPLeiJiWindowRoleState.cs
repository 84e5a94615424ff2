/*
 * Shows whether one role is owned in the LeiJi window. It listens to RoleCount skill level changes
 * and swaps between the owned and not-owned objects. InitRoleState and OnCloseEvent must be called
 * in pairs so the data manager subscription is removed.
 */
using UnityEngine;

public class WSPLeiJiWindowRoleState : MonoBehaviour
{
    [SerializeField] private GameObject gobjIsOwn;
    [SerializeField] private GameObject gobjNotOwn;
    [SerializeField] protected WuSuoPuRoleType roleType;

    private BindableProperty<bool> mIsUnlock = new BindableProperty<bool>(true, false);
    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    public void InitRoleState()
    {
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
        mIsUnlock.AddEvent(OnUnlock);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
    }

    private void OnChangeRoleCountJiNengLevel(WuSuoPuJiNengConfig config)
    {
        int curRoleLevel = config.NowLevelValue.JieFaLaoZheng();
        // A role counts as unlocked when its enum value is below the level value. For example,
        // with a level of 3, a role whose value is 2 is unlocked, but a role whose value is 3 is
        // not.
        mIsUnlock.Value = ((int)roleType) < curRoleLevel;
    }

    private void OnUnlock(bool isUnlock)
    {
        gobjIsOwn.SetActive(isUnlock);
        gobjNotOwn.SetActive(!isUnlock);
    }
}
