/*
 * Shows how many GuangGaoJuan the player owns and lets them either watch an ad or spend one, with
 * an optional no-ad gift offer. The view model fills the label through a bindable count refreshed
 * from the statistics service, and it gets its three callbacks through SetIniteData. Showing and
 * hiding are paired with AlneNorADManager.SetisOpenChest. The gift item is wired once and
 * destroyed after a successful purchase.
 */
using BrireRel;
using UnityEngine;

public class GuangGaoJuanView : ViewBase
{
    [SerializeField]
    private UILabel GuangGaoJuanCount;

    [SerializeField]
    private Transform NoAdGiftParent;

    public void SetGunagGaoJuanCount(int Count)
    {
        // A Count of 3 displays as "1 / 3".
        GuangGaoJuanCount.SetTextEx("1 / " + Count.ToString());
    }

    public Transform GetNoAdGiftParent()
    {
        return NoAdGiftParent;
    }

    public void ShowNoAdGift(bool show)
    {
      NoAdGiftParent.SetActiveEx(show);
    }

}

[RequireComponent(typeof(GuangGaoJuanView))]
public class GuangGaoJuanViewModel : ViewModeBase<GuangGaoJuanView>
{
    System.Action WatchADFun;
    System.Action UseGuangGaoJuanCallBack;
    System.Action<string> CloseWindowCallBack;

    BindableProperty<int> GuangGaoJuanOwnCount = new BindableProperty<int>(true, 0);

    [SerializeField]
    JinxMarketNoAdGiftUIViewModel NoAdGiftItem;

    bool isInitNotAdGift = false;

    System.Action mBuyNoAdSuccess;

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    protected override void OnAfterShowView()
    {

    }


    public override void AutoRefreshData()
    {
        GuangGaoJuanOwnCount.Value = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetOwnGuangGaoBiCount();
    }

    protected override void OnInite()
    {
        // Registers the label setter on the bound count, which AutoRefreshData fills from
        // GetOwnGuangGaoBiCount.
        GuangGaoJuanOwnCount.AddEvent(mUIView.SetGunagGaoJuanCount);

        InitNoAdGiftItem();
    }

    protected override void OnRest()
    {
    }

    public void SetIniteData(System.Action PWatchADFun, System.Action PUseGuangGaoJuanCallBack, System.Action<string> PCloseWindowCallBack)
    {
        WatchADFun = PWatchADFun;
        UseGuangGaoJuanCallBack = PUseGuangGaoJuanCallBack;
        CloseWindowCallBack = PCloseWindowCallBack;
    }

    public void WatchAd()
    {
        WatchADFun?.Invoke();
        HideUseGuangGaoJuanView();
    }

    public void UseGuangGaoJuan()
    {
        // A count of zero or less shows the shortage popup and leaves the count alone; otherwise
        // one is taken before the view hides and the callback runs.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetOwnGuangGaoBiCount() <= 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(@"UseAdCoinFaile_BuZu");
            return;
        }
        else
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().AddGuangGaoBiCount(-1);
            HideUseGuangGaoJuanView();
            UseGuangGaoJuanCallBack?.Invoke();
        }
    }

    public void ShowUseGuangGaoJuanView(bool needShowNoAdGift, System.Action buyNoAdSuccess)
    {
        AlneNorADManager.SetisOpenChest(true);
        ShowView();

        // The success callback is replaced on every show. InitNoAdGiftItem's body runs only on the
        // first call, whether that comes from OnInite or from here, and the null check covers an
        // item destroyed by a successful purchase.
        mBuyNoAdSuccess = buyNoAdSuccess;
        InitNoAdGiftItem();
        if (NoAdGiftItem != null)
        {
            if (needShowNoAdGift)
            {
                NoAdGiftItem.ShowView();
            }
            else
            {
                NoAdGiftItem.HideView();
            }
        }
    }

    public void HideUseGuangGaoJuanView()
    {
        AlneNorADManager.SetisOpenChest(false);
        HideView();
    }

    /// <summary>
    /// Hides first, then reports the close with an empty string.
    /// </summary>
    void ClickCloseButton()
    {
        HideUseGuangGaoJuanView();
        CloseWindowCallBack?.Invoke("");
    }

    /// <summary>
    /// The flag keeps the item's callbacks from being registered twice, and it stops this method
    /// from touching the item once it has been destroyed and set to null.
    /// </summary>
    void InitNoAdGiftItem()
    {
        if (!isInitNotAdGift)
        {
            isInitNotAdGift = true;
            NoAdGiftItem.SetIsWindow(false);
            NoAdGiftItem.SetOnBuySuccessCallBack(OnBuyNoAdGiftSuccess);
            NoAdGiftItem.SetPayFunc(OnClickBuyNoAdGift, OnBuyNoAdGiftFailed);
        }
    }

    void OnBuyNoAdGiftSuccess() 
    {
        mBuyNoAdSuccess?.Invoke();
        Destroy(NoAdGiftItem.gameObject);
        NoAdGiftItem = null;
    }

    /// <summary>
    /// Only the view is hidden while the purchase runs, so the SetisOpenChest flag stays set; a
    /// failed purchase shows the view again.
    /// </summary>
    void OnClickBuyNoAdGift()
    {
        mUIView.DoHide();
    }

    void OnBuyNoAdGiftFailed() 
    {
        mUIView.DoShow();
    }
}
