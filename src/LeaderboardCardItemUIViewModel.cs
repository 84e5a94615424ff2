/*
 * Drives one card slot. It keeps the current LeaderboardCardData, mirrors the data manager's new
 * flag onto the red point and the manager's default card onto the chosen marker, and loads the
 * card's rank artwork from the object pool under textureParent. InitCardItem hooks the red point
 * and default-card callback once. RefreshLeaderboardCardData runs whenever the slot shows a card.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// LeaderboardCardItemUIView  ViewModel类
/// ViewBase文件添加了得UI需要在编辑器执行一次菜单AutoBvUiViews/自动添加Binding以及绑定脚本
/// </summary>
[RequireComponent(typeof(LeaderboardCardItemUIView))]
public class LeaderboardCardItemUIViewModel : ViewModeBase<LeaderboardCardItemUIView>
{
    [SerializeField] private Transform textureParent;
    private System.Action<LeaderboardCardData> mOnClickItem;

    private LeaderboardCardData mCurData;
    private RankCardControl mRankCardControl;
     private LeaderboardCardDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager();
    private BindableProperty<bool> mIsNew = new BindableProperty<bool>(true);

    #region 由外部调用这里的方法
    public void InitCardItem(System.Action<LeaderboardCardData> onClickItem)
    {
        mOnClickItem = onClickItem;
        mIsNew.AddEvent(mUIView.ShowRedPoint);
        // Paired with the unregister in OnDestroy.
        dataManager.RegisterDefaultCardData(OnChangeDefaultCardData);
    }

    public void RefreshLeaderboardCardData(LeaderboardCardData data)
    {
        // mCurData is set first because the default-card check below compares against it.
        mCurData = data;
        mIsNew.Value = dataManager.GetIsNewCard(data);
        OnChangeDefaultCardData(dataManager.GetDefaultLeaderboardCardData());
        mUIView.SetCardName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.ItemName));
        LoadRankCard(data.RankBgPath);
        // If no card control exists yet at this point, the lock overlay update is skipped.
        if (mRankCardControl != null) mRankCardControl.ShowGobjYaAn(!data.IsOwnForSort);
    }
    #endregion

    #region 处理UI业务(如果不希望写在UI脚本上则可以移动到这里)
    /// <summary>
    /// 按钮的点击
    /// </summary>
    private void ClickItem()
    {
        // The card is usable only when the decoded IsOwn equals UniqueId plus "_8888"; for
        // UniqueId "A3" that is "A3_8888". Otherwise the unlock description is shown as a popup.
        if (FaLaoHuHang.JieFaLaoZi(mCurData.IsOwn).Equals(mCurData.UniqueId + "_8888"))
        {
            mIsNew.Value = false;
            dataManager.SetIsNewCard(mCurData, false, true);
            mOnClickItem?.Invoke(mCurData);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(mCurData.UnlockConfig.Desc);
        }
    }
    private void OnChangeDefaultCardData(LeaderboardCardData curDefault)
    {
        // Without a current card or without a default, the chosen marker is hidden.
        if (mCurData != null&& curDefault != null)
        {
            mUIView.ShowOnChoose(curDefault.UniqueId == mCurData.UniqueId);
        }
        else {
            mUIView.ShowOnChoose(false);
        }
    }

    private void OnDestroy()
    {
        dataManager.UnregisterDefaultCardData(OnChangeDefaultCardData);
    }
    private void LoadRankCard(string cardPath)
    {
        if (mRankCardControl != null) {
            // The pooled object's name is compared with the path. A different path returns the old
            // object to the pool and loads a new one. A matching name keeps it.
            if (mRankCardControl.gameObject.name != cardPath)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(mRankCardControl.gameObject);
                mRankCardControl = null;
            }

        }
        if (mRankCardControl == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool(cardPath, (gobj) => {
                if (gobj == null) { return; }
                // Runs in the pool's callback; a null result leaves mRankCardControl null.
                mRankCardControl = textureParent.AddChildEx<RankCardControl>(gobj);
            });
        }
    }
    #endregion
}
