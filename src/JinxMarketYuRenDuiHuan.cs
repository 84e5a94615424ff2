/*
 * Fills five exchange buttons from the shop service's data grouped by reward type: one special,
 * two big and two normal. Each button gets an entry from its type's list and the same success
 * handler, which forwards to the callback given to SetYuRenDuihuan. Calling SetYuRenDuihuan again
 * replaces the callback and refills every button.
 */
using UnityEngine;
using BrireRel;


public class JinxMarketYuRenDuiHuan : MonoBehaviour
{
    [SerializeField] private YuRenDuiHuanButton SpecialRewardBtn;
    [SerializeField] private YuRenDuiHuanButton BigReward0Btn;
    [SerializeField] private YuRenDuiHuanButton BigReward1Btn;
    [SerializeField] private YuRenDuiHuanButton NormalReward0Btn;
    [SerializeField] private YuRenDuiHuanButton NormalReward1Btn;
    
    
    
    /// <summary>
    /// Set by SetYuRenDuihuan and read only when a button reports success, so a later call changes
    /// the callback for all five buttons at once.
    /// </summary>
    private System.Action mOnDuiHuanSuccess;
    public void SetYuRenDuihuan(System.Action callBack)
    {
        mOnDuiHuanSuccess = callBack;
        SetBigRewardBthLab();
        SetSpecialRewardBthLab();
        SetNormalRewardBthLab();
    }

    private void SetSpecialRewardBthLab()
    {
        var SpecialRewardList = SingleTon<YuRenShopService>.ShareSingleTon.GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType.SpecialReward);
        // Only the first special-reward entry is shown. The special list needs at least one entry,
        // and the big and normal lists need at least two.
        SpecialRewardBtn.SetDuiHuanData(SpecialRewardList[0]);
        SpecialRewardBtn.SetOnClickGetButton(DuiHuanSuccess);
    }
    
    private void SetBigRewardBthLab()
    {
        var BigRewardList = SingleTon<YuRenShopService>.ShareSingleTon.GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType.BigReward);

        BigReward0Btn.SetDuiHuanData(BigRewardList[0]);
        BigReward0Btn.SetOnClickGetButton(DuiHuanSuccess);
        BigReward1Btn.SetDuiHuanData(BigRewardList[1]);
        BigReward1Btn.SetOnClickGetButton(DuiHuanSuccess);
    }
    
    private void SetNormalRewardBthLab()
    {
        var NormalRewardList = SingleTon<YuRenShopService>.ShareSingleTon.GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType.NormalReward);

        NormalReward0Btn.SetDuiHuanData(NormalRewardList[0]);
        NormalReward0Btn.SetOnClickGetButton(DuiHuanSuccess);
        NormalReward1Btn.SetDuiHuanData(NormalRewardList[1]);
        NormalReward1Btn.SetOnClickGetButton(DuiHuanSuccess);
    }
    
    
    /// <summary>
    /// Shared handler for all five buttons; does nothing when no callback has been set.
    /// </summary>
    private void DuiHuanSuccess()
    {
        mOnDuiHuanSuccess?.Invoke();
    }
}
