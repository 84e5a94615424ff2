/*
 * Drives the view's count label from a bindable int and opens a popup for its configured box. The
 * config must be set through SetCunQianGuanConfig before AutoRefreshData, which reads it. The
 * other setters store callbacks and a source name that are used when the popup reports back.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(WeiLaiHeZiUIView))]
public class WeiLaiHeZiUIViewModel : ViewModeBase<WeiLaiHeZiUIView>
{
    [SerializeField] 
    private WeiLaiHeZiUIController HeZiUI;
    private System.Action OnCloseHeZiPopup;
    private ICunQianGuanConfig mConfig;
    private System.Action mOnGetRewardSuccess;
    BindableProperty<int> HuoBiCount = new BindableProperty<int>(true, 0);
    /// <summary>
    /// Defaults to this type's name until SetHeZiRewardGetWay replaces it; it is passed to
    /// SetLaiYuan together with the name OnClickHeZi.
    /// </summary>
    private string className = nameof(WeiLaiHeZiUIViewModel);
    private System.Action mRefreshDianQuanCount;

    protected override void OnInite()
    {
        HuoBiCount.AddEvent(mUIView.SetLabCunQianGuan, -1, true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        HuoBiCount.Value = FaLaoHuHang.JieFaLaoZheng(mConfig.CunQianCount);
        HeZiUI.InitHeZi(mConfig.HuoBiGoodsId);
    }

    public void SetCunQianGuanConfig(ICunQianGuanConfig config)
    {
        mConfig = config;
        HeZiUI.InitHeZi(config.HuoBiGoodsId);
    }

    public void SetOnCloseHeZiPopup(System.Action callBack)
    {
        OnCloseHeZiPopup =callBack;
    }

    public void SetOnGetRewardSuccess(System.Action callBack)
    {
        mOnGetRewardSuccess = callBack;
    }

    public void SetHeZiRewardGetWay(string _className)
    {
        className = _className;
    }

    public void SetRefreshDianQuanCount(System.Action refreshDianQuanCount)
    {
        mRefreshDianQuanCount = refreshDianQuanCount;
    }
    
    private void OnClickHeZi()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowFutureBox(() =>
        {
            OnCloseHeZiPopup?.Invoke();
        },(JinxReward reward) =>
                {
                    // After a reward, the count and box are refreshed before the reward display is
                    // opened with the success callback.
                    AutoRefreshData();
                    chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(className, nameof(OnClickHeZi));
                    chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward,()=>
                    {
                        mOnGetRewardSuccess?.Invoke();
                    },GetRewardWay.Normal);
        }, mConfig ,()=>
        {
            mRefreshDianQuanCount?.Invoke();
        });
    }
}
