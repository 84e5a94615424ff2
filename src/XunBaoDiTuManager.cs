/*
 * Provides the shared base for a map screen that composes three parts: a backpack progress view
 * model, a cat state machine of type T, and a stamina view model. Init, close, activate,
 * deactivate and guide-registration calls fan out to all three. Activation hands each child the
 * private relay OnUpgradeJiNengLevel rather than the caller's callback, and deactivation clears
 * the stored callback. Because of this, any upgrade notification that arrives after UnactiveDiTu
 * does nothing.
 */
#region S1
using System;
using UnityEngine;

public abstract class XunBaoDiTuManager<T> : MonoBehaviour, IXunBaoDiTuManager where T:MaoMaoStateMachie
{
    [SerializeField]
    protected XunBaoBeiBaoUIViewModel BeiBaoJinDuVM;
    [SerializeField]
    protected T MaoMaoState;
    [SerializeField]
    protected XunBaoTiLiUIViewModel TiLiJinDuVM;
    
    private Action<Transform> mOnUpgradeJiNengLevel;
    
    protected XunBaoDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    public void InitDiTuManager()
    {
        InitBeiBaoVM();
        InitMaoMaoStateMachie();
        InitTiLiVM();
    }
    
    public virtual void OnCloseEvent()
    {
        BeiBaoJinDuVM.OnCloseEvent();
        MaoMaoState.OnCloseEvent();
        TiLiJinDuVM.OnCloseEvent();
    }

    #region Prop Public Function

    public virtual void ActiveDiTu(Action<Transform> onUpgradeJiNengLevel)
    {
        mOnUpgradeJiNengLevel = onUpgradeJiNengLevel;
        MaoMaoState.OnActive(OnUpgradeJiNengLevel);
        BeiBaoJinDuVM.OnActive(OnUpgradeJiNengLevel);
        TiLiJinDuVM.OnActive(OnUpgradeJiNengLevel);
        
        // The GameObject is enabled only after all three children have been activated with the
        // relay.
        gameObject.SetActive(true);
    }
    
    public void UnactiveDiTu()
    {
        // Clearing this field before the children are deactivated turns the relay into a no-op for
        // any late calls.
        mOnUpgradeJiNengLevel = null;
        MaoMaoState.UnActive();
        MaoMaoState.HideFuMo();
        BeiBaoJinDuVM.UnActive();
        TiLiJinDuVM.UnActive();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// This is the stamina view model's callback, registered in InitTiLiVM. When HuiFuTiLiZhi
    /// returns true, the "MoYuFinish" popup is shown and the state machine is not driven.
    /// </summary>
    private void FuMuoMaoMao()
    {
        if (dataManager.HuiFuTiLiZhi())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("MoYuFinish");
        }
        else
        {
            MaoMaoState.FuMuoMaoMao();
        }
    }

    public void RestartZhuangTai()
    {
        MaoMaoState.RestartZhuangTai();
    }

    #endregion

    #region Private Function
    
    private void OnUpgradeJiNengLevel(Transform parent)
    {
        mOnUpgradeJiNengLevel?.Invoke(parent);
    }
    
    public virtual void SetDiTuPause(bool pause)
    {
        MaoMaoState.Pause(pause);
    }
    
    private void InitMaoMaoStateMachie()
    {
        MaoMaoState.InitMaoMaoStateMachie();
    }
    

    #region 背包是VM

    private void InitBeiBaoVM()
    {
        BeiBaoJinDuVM.ShowView(true);
    }

    public void AddBeiBaoValue(int addCount, int realAddCount)
    {
        BeiBaoJinDuVM.AddBeiBaoValue(addCount, realAddCount);
    }

    public void OnMaiChuYu(long maiChuCount)
    {
        BeiBaoJinDuVM.OnMaiChuYu(maiChuCount);
    }

    #endregion

    #region 能量池是VM

    private void InitTiLiVM()
    {
        TiLiJinDuVM.InitTiLi(FuMuoMaoMao);
        TiLiJinDuVM.ShowView(true);
    }

    public void RigisterGuideEvent()
    {
        MaoMaoState.RigisterGuideEvent();
        BeiBaoJinDuVM.RigisterGuideEvent();
        TiLiJinDuVM.RigisterGuideEvent();
    }

    #endregion

    

    #endregion
}
#endregion
