/*
 * Runs the reward list window. A recycling wrap content of row objects shows the data manager's
 * rewards, filtered by an optional PinJie tag, an optional reward-type tag and an up flag.
 * InitRewardListManager must finish before ShowRewardListPage; it gathers the rows, sets up both
 * tag bars, loads the list, and then wires the wrap callback and the flag listener. Each filter
 * click clears the other filters, reloads under a loading indicator and scrolls back to the top.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongRewardListManager : MonoBehaviour
{
    [SerializeField] private GameObject gobjWindow;
    [SerializeField] private HeiDongRewardListWrapContent WrapContent;
    [SerializeField] private HeiDongRewardPinJieTagList pinJieTagParent;
    [SerializeField] private HeiDongRewardRewardTypeTagList rewardTagParent;
    [SerializeField] private UIScrollView scrollView;
    [SerializeField] private UIWidget gaiLvUpTag;
    private List<HeiDongRewardListRow> rows;
    private ItemPinJie? mOnChoosePinJie;
    private ItemTag? mOnChooseRewardTag;
    /// <summary>
    /// Starts true. Its listener, added in InitRewardListManager, sets the tag's alpha to 255 when
    /// the flag is on and 124 when it is off.
    /// </summary>
    private BindableProperty<bool> isChooseGaiLvUp = new BindableProperty<bool>(true);
    private HeiDongRewardList curConfigs;
    private System.Action mOnCloseWindow;
    /// <summary>
    /// Only the first opening resets the scroll; later openings keep the user's place, while filter
    /// changes reset it on their own.
    /// </summary>
    private bool mNeedResetRewardListPositionByEnter = true;
    private const bool isChooseOnlyTagState = true;
    private bool isInit;

    private HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }

    public async Task InitRewardListManager()
    {
        gobjWindow.SetActive(false);
        InitList();
        InitPinJieTag();
        InitRewardTag();
        await RefreshRewardList();
        // Wired after the first load, so the wrap callback always finds curConfigs already set.
        WrapContent.InitWrapContent(OnRefreshItem);
        isChooseGaiLvUp.AddEvent(OnChangChooseGaiLvUpTag);
        
    }

    public void ShowRewardListPage(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        gobjWindow.SetActive(true);
        if (mNeedResetRewardListPositionByEnter)
        {
            ResetPosition();
            mNeedResetRewardListPositionByEnter = false;
        }
        SetAndroidBackBtn();
    }

    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void InitList()
    {
        rows = new List<HeiDongRewardListRow>();
        Transform tfTemp = WrapContent.transform;
        for (int i = 0; i < tfTemp.childCount; i++)
        {
            // Every direct child of the wrap content must carry a row component. Each row is told
            // to restore this window's back handler when its detail view closes.
            HeiDongRewardListRow row = tfTemp.GetChild(i).GetComponent<HeiDongRewardListRow>();
            
            row.InitRow(OnCloseEquipDetail);
            rows.Add(row);
        }
    }

    private void OnCloseEquipDetail(ItemPinJie pinJie)
    {
        
        SetAndroidBackBtn();
    }

    private async Task RefreshRewardList()
    {
        curConfigs = dataManager.GetAllRewardList(mOnChooseRewardTag, isChooseGaiLvUp.Value);
        // The wrap scrolls over minIndex..0, so N rows map to -(N-1)..0. For example, 5 rows give
        // -4. With N of 0 or 1 the value is clamped to -1.
        int canUseCount = -(curConfigs.GetCount(mOnChoosePinJie) - 1);
        if (canUseCount > -1)
        {
            canUseCount = -1;
        }
        WrapContent.minIndex = canUseCount;
        WrapContent.maxIndex = 0;
        // Fills every pooled row in order, one awaited row at a time, using row index i.
        for (int i = 0; i < rows.Count; i++)
        {
            await ResetSingleRow(i, rows[i]);
        }
    }

    private async void OnRefreshItem(int index, GameObject gobj)
    {
        // Indices arrive already negated by the wrap content. A negative value lies past the
        // list's range and is skipped, leaving the row unchanged.
        if (index < 0)
        {
            return;
        }

        HeiDongRewardListRow row = gobj.GetComponent<HeiDongRewardListRow>();
        await ResetSingleRow(index, row);
    }

    private async Task ResetSingleRow(int index, HeiDongRewardListRow rowItem)
    {
        // Row contents come from curConfigs and the current PinJie, so RefreshRewardList must have
        // run first.
        HeiDongRewardConfig[] configs = curConfigs[mOnChoosePinJie, index];
        await rowItem.ResetRewardRow(configs);
    }

    private void ResetPosition()
    {
        WrapContent.ResetChildPositions();
        scrollView.ResetPosition();
    }

    private void CloseWindow()
    {
        // The caller's close callback runs before the window is hidden.
        mOnCloseWindow?.Invoke();
        gobjWindow.SetActive(false);
    }

    #region 按钮页签

    private void InitPinJieTag()
    {
        pinJieTagParent.InitTagList(mOnChoosePinJie, OnChoosePinJieTag);
    }

    private void InitRewardTag()
    {
        rewardTagParent.InitTagList(mOnChooseRewardTag, OnChooseRewardTag);
    }

    private async void OnChoosePinJieTag(ItemPinJie pinJie)
    {
        SetCurChoosePinJieTag(pinJie, true);
        JinxCommonPopup.JuhuaShow();
        await RefreshRewardList();
        JinxCommonPopup.JuhuaHide();
        ResetPosition();
    }

    /// <summary>
    /// Choosing the current tag again clears it, and another tag replaces it; for example, A then A
    /// gives none, and A then B gives B. A null argument always ends with no tag. A click clears
    /// the other two filters, passing false so they don't clear each other in turn.
    /// </summary>
    private void SetCurChoosePinJieTag(ItemPinJie? pinJie, bool isClickBtn)
    {
        if (!mOnChoosePinJie.HasValue)
        {
            mOnChoosePinJie = pinJie;
        }
        else
        {
            mOnChoosePinJie = mOnChoosePinJie == pinJie ? null : pinJie;
        }

        if (isClickBtn)
        {
            SetCurChooseRewardTag(null, false);
            SetIsChooseGaiLvUp(false, false);
        }

        pinJieTagParent.SetOnChooseTag(mOnChoosePinJie);
    }

    private async void OnChooseRewardTag(ItemTag rewardTag)
    {
        SetCurChooseRewardTag(rewardTag, true);
        JinxCommonPopup.JuhuaShow();
        await RefreshRewardList();
        JinxCommonPopup.JuhuaHide();
        ResetPosition();
    }

    private void SetCurChooseRewardTag(ItemTag? rewardTag, bool isClickBtn)
    {
        if (!mOnChooseRewardTag.HasValue)
        {
            mOnChooseRewardTag = rewardTag;
        }
        else
        {
            // Same toggle rule as the PinJie tag: reselecting clears, and a different tag
            // replaces.
            mOnChooseRewardTag = mOnChooseRewardTag == rewardTag ? null : rewardTag;
        }

        if (isClickBtn)
        {
            SetCurChoosePinJieTag(null, false);
            SetIsChooseGaiLvUp(false, false);
        }

        rewardTagParent.SetOnChooseTag(mOnChooseRewardTag);
    }

    /// <summary>
    /// Checks that the data manager returns a list for the toggled flag before committing. A null
    /// result leaves every filter and the list unchanged.
    /// </summary>
    private async void OnClickGaiLvUpTag()
    {
        bool chooseValue = !isChooseGaiLvUp.Value;
        var config = dataManager.GetAllRewardList(mOnChooseRewardTag, chooseValue);
        if (config == null)
        {
            return;
        }

        SetIsChooseGaiLvUp(chooseValue, true);
        JinxCommonPopup.JuhuaShow();
        await RefreshRewardList();
        JinxCommonPopup.JuhuaHide();
        ResetPosition();
    }

    private void SetIsChooseGaiLvUp(bool isChoose, bool isClickBtn)
    {
        // Setting the value fires the tag-alpha listener.
        isChooseGaiLvUp.Value = isChoose;
        if (isClickBtn)
        {
            SetCurChoosePinJieTag(null, false);
            SetCurChooseRewardTag(null, false);
        }
    }

    private void OnChangChooseGaiLvUpTag(bool choose)
    {
        gaiLvUpTag.SetAlphaEx(choose ? 255 : 124);
    }

    #endregion
}
