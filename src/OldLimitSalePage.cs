/*
 * Shows the old holiday sales as a row of tag buttons, with one sale banner at a time for the sale
 * at the shared RandomIndex. ShowWindow starts the data manager's countdown, creates one tag per
 * sale and then loads the first banner. Tag clicks and the banner's close-chest callback all
 * change RandomIndex and call ShowBanner, which replaces the current banner; ClickNext and
 * ClickPrevious are written to do the same. The onChange flag blocks a new switch while a banner
 * is still loading. Closing runs the caller's close callback and destroys this object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class OldLimitSalePage : MonoBehaviour
{
    public const string HomePrefabName = "UI/HomeLimitSale/HomeOldLimitSalePage";

    [SerializeField] private Transform bannerParent;
    [SerializeField] private Transform tagParent;
    [SerializeField] private GameObject tag;

    /// <summary>
    /// Tags are added in list order, so TagButtons[i] matches the sale at datas[i].
    /// </summary>
    private List<OldLimitSaleTagButton> TagButtons = new List<OldLimitSaleTagButton>();

    private GameObject curBanner;

    private Action mOnCloseWindow;

    /// <summary>
    /// True while a banner swap is being awaited, so tag and arrow input is ignored and two
    /// overlapping ShowBanner calls cannot both assign curBanner.
    /// </summary>
    private bool onChange;

    private HolidaySaleDataManager _dataManager =>
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService();
    
    /// <summary>
    /// Because this is async void, the caller cannot await it, so onShowWindow is the signal that
    /// the first banner has loaded.
    /// </summary>
    public async void ShowWindow(Action onShowWindow, Action onCloseWindow)
    {
        _dataManager.SpecialOldSaleStartDaoJiShi();
        mOnCloseWindow = onCloseWindow;
        var datas = _dataManager.GetOldHolidaySale();
        for (int i = 0; i < datas.Count; i++)
        {
            var go = Instantiate(tag, tagParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            var btn = go.GetComponent<OldLimitSaleTagButton>();
            btn.InitButton(i, OnTagClicked);
            TagButtons.Add(btn);
        }
        
        tagParent.GetComponent<UIGrid>().repositionNow = true;
        await ShowBanner();
        onShowWindow?.Invoke();
    }

    private void RefreshTag()
    {
        for (int i = 0; i < TagButtons.Count; i++)
        {
            TagButtons[i].RefreshButtonState();
        }
    }

    private async void ChangeIndex(int index)
    {
        onChange = true;
        // RandomIndex is static shared state: ShowBanner reads it here, and each tag reads it in
        // InitButton.
        OldHolidaySaleRuKouBtn.RandomIndex.Value = index;
        for (int i = 0; i < TagButtons.Count; i++)
        {
            TagButtons[i].SetSelected(index == i);
        }
        await ShowBanner();
        onChange = false;
    }

    private void OnTagClicked(int index)
    {
        if (onChange)
        {
            return;
        }
        ChangeIndex(index);
    }

    private void ClickNext()
    {
        if (onChange)
        {
            return;
        }
        if (TryGetNextCanBuySale(OldHolidaySaleRuKouBtn.RandomIndex.Value, out var index))
        {
            ChangeIndex(index);
        }
    }

    private void ClickPrevious()
    {
        if (onChange)
        {
            return;
        }
        if (TryGetPreviousCanBuySale(OldHolidaySaleRuKouBtn.RandomIndex.Value, out var index))
        {
            ChangeIndex(index);
        }
    }

    /// <summary>
    /// The old banner is destroyed before the new one loads, and the new prefab is chosen by the
    /// sale at RandomIndex, so that index must lie within the sale list.
    /// </summary>
    private async Task ShowBanner()
    {
        if (curBanner != null)
        {
            Destroy(curBanner);
        }
        var datas = _dataManager.GetOldHolidaySale();
        var saleData = _dataManager.GetSaleDataBySaleID(datas[OldHolidaySaleRuKouBtn.RandomIndex.Value]);
        curBanner = await bannerParent.AddChildEx(saleData.HomePerfeabName, null, false);
        var vm = curBanner.GetComponent<HolidaySaleBannerUIViewModel>();
        vm.SetHolidaySaleOpenType(HolidaySaleOpenType.OldSale);
        // The banner gets OnCloseChestUi to run when its chest UI closes, and CloseWindow to close
        // the whole page.
        vm.ShowSaleBanner(saleData, null, OnCloseChestUi, CloseWindow);
    }
    
    /// <summary>
    /// Updates the bought state on every tag, then moves to the next unbought sale. If no unbought
    /// sale is left, it closes through the banner when one exists, or closes the page directly.
    /// </summary>
    private async void OnCloseChestUi()
    {
        RefreshTag();
        if (TryGetNextCanBuySale(OldHolidaySaleRuKouBtn.RandomIndex.Value, out var index))
        {
            onChange = true;
            OldHolidaySaleRuKouBtn.RandomIndex.Value = index;
            await ShowBanner();
            onChange = false;
        }
        else if (curBanner != null)
        {
            curBanner.GetComponent<HolidaySaleBannerUIViewModel>().CloseWindow();
        }
        else
        {
            CloseWindow(false);
        }
    }
    
    /// <summary>
    /// Searches forward and wraps around, never checking curIndex itself. Example: with 4 sales,
    /// curIndex 1 and sale 2 bought, it checks 2 and then returns 3. If 3 is also bought, it wraps
    /// and returns 0. When it returns false, index is 0.
    /// </summary>
    private bool TryGetNextCanBuySale(int curIndex,out int index)
    {
        index = 0;
        var datas = _dataManager.GetOldHolidaySale();
        for (int i = curIndex + 1; i < datas.Count; i++)
        {
            if (!_dataManager.GetHolidaySaleIsBuy(datas[i]))
            {
                index = i;
                return true;
            }
        }
        
        for (int i = 0; i < curIndex; i++)
        {
            if (!_dataManager.GetHolidaySaleIsBuy(datas[i]))
            {
                index = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Mirror of the forward search. With 4 sales and curIndex 2, it checks 1, then 0, then 3.
    /// </summary>
    private bool TryGetPreviousCanBuySale(int curIndex, out int index)
    {
        index = 0;
        var datas = _dataManager.GetOldHolidaySale();
        for (int i = curIndex - 1; i >= 0; i--)
        {
            if (!_dataManager.GetHolidaySaleIsBuy(datas[i]))
            {
                index = i;
                return true;
            }
        }
        
        for (int i = datas.Count - 1; i > curIndex; i--)
        {
            if (!_dataManager.GetHolidaySaleIsBuy(datas[i]))
            {
                index = i;
                return true;
            }
        }
        return false;
    }

    private void CloseWindow(bool buySuccess)
    {
        mOnCloseWindow?.Invoke();
        // The callback runs before the destroy, while this object is still alive.
        Destroy(gameObject);
    }
}
