/*
 * Builds the home screen's column of time-limited sale buttons and reports how much vertical space
 * the hidden ones free up. CheckSpecialSale resets every slot to hidden. It turns on each one the
 * activity state allows, starting countdowns that call back through the shared mOnSaleListChange
 * action. It then asks the grid to lay out again. A caller can use the returned height with
 * AddYZhou to shift the list. RefreshHomeLimitLiBao and PopupLimitLiBaoWindow drive the pushed
 * gift-pack button.
 */
using System;
using BrireRel;
using UnityEngine;

public class HomeSpecialSaleList : MonoBehaviour
{
    [SerializeField] private UIGrid SpecialSaleGrid;

    [SerializeField] private GameObject gobjHuGanSale;
    [SerializeField] private GameObject gobjCodeT;
    [SerializeField] private DaoJishiTool huGanSaleDaoJiShi;

    [SerializeField] private GameObject gobjHuoDongLimitSale;
    [SerializeField] private DaoJishiTool HuoDongLimitSaleDaoJiShi;


    [SerializeField] private LiBaoHomeBthViewModel LimitLiBaoBtn;

    /// <summary>
    /// Stored by CheckSpecialSale. The countdowns and MaiCGShuaHuGan reuse it, so CheckSpecialSale
    /// must run before either can report a change.
    /// </summary>
    private Action mOnSaleListChange;
    /// <summary>
    /// These start true and are cleared once the matching activity has started. While either is
    /// still true, MaiCGShuaHuGan asks for the list to be rebuilt.
    /// </summary>
    public bool GouMaiCGNeedShuaHuGan = true;
    public bool GouMaiCGNeedShuaAlpha = true;

    /// <summary>
    /// The first local position seen by AddYZhou. It is cached so that repeated offsets are not
    /// added on top of each other.
    /// </summary>
    private Vector3? original;

    public float CheckSpecialSale(Action onSaleListChange)
    {
        mOnSaleListChange = onSaleListChange;
        gobjHuGanSale.SetActiveEx(false);

        gobjCodeT.SetActiveEx(false);
        gobjHuoDongLimitSale.SetActive(false);
        // index counts the three slots: HuGan or CodeT, the activity sale, and the pushed gift
        // pack. IsShowBtnCount counts the slots that ended up visible.
        var IsShowBtnCount = 0;
        var index = 0;

        if (!ElmeTiaDSer.HuGanGiftNotStart)
        {
            ShowHuGanSale();
            GouMaiCGNeedShuaHuGan = false;
        }

        index++;

        if (!ElmeTiaDSer.PuLuoMiXiuSiNotStart)
        {
            ShowHuoDongSaleButton();
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().AlphaJinList();
            GouMaiCGNeedShuaAlpha = false;
        }

        index++;
        index++;
        // The pushed gift-pack slot counts as shown only when a current push ID exists.
        if (RefreshHomeLimitLiBao()) IsShowBtnCount++;

        // The grid is only repositioned if something is visible.
        if (IsShowBtnCount > 0) SpecialSaleGrid.repositionNow = true;
        // Returns the height of the unused slots, scaled by the grid's x scale. For example, with
        // a cellHeight of 100, a scale of 1 and one visible button, index is 3 and the result is
        // (3 − 1) × 100 = 200.
        return (index - IsShowBtnCount) * SpecialSaleGrid.cellHeight * SpecialSaleGrid.transform.localScale.x;

        // The first slot shows at most one button. The HuGan sale with its countdown appears while
        // the gift is not owned and has not timed out. Once the gift is owned, the CodeT entry
        // appears instead while that sign-in is active and not all done.
        void ShowHuGanSale()
        {
            if (!ElmeTiaDSer.IsOwnHuGanGift)
            {
                if (!ElmeTiaDSer.HuGanGiftIsTimeOut)
                {
                    gobjHuGanSale.SetActiveEx(true);
                    huGanSaleDaoJiShi.enabled = true;
                    huGanSaleDaoJiShi.StartRefreshDaoJiShi(
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                            .GetHuGanSaleEndTime(), mOnSaleListChange);
                    huGanSaleDaoJiShi.SetActiveEx(true);
                    IsShowBtnCount++;
                }
            }
            else
            {
                if (CodeTQianDaoService.ShareSingleTon.IsCodeTQianDao() &&
                    !CodeTQianDaoService.ShareSingleTon.IsAllDone())
                {
                    gobjCodeT.SetActiveEx(true);
                    IsShowBtnCount++;
                }
            }
        }

        void ShowHuoDongSaleButton()
        {
            if (!ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift && !ElmeTiaDSer.PuLuoMiXiuSiIsTimeOut)
            {
                gobjHuoDongLimitSale.SetActive(true);
                HuoDongLimitSaleDaoJiShi.enabled = true;
                HuoDongLimitSaleDaoJiShi.StartRefreshDaoJiShi(
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetAlphaSaleEndTime(),
                    mOnSaleListChange);
                HuoDongLimitSaleDaoJiShi.SetActiveEx(true);
                IsShowBtnCount++;
            }
        }
    }

    public void AddYZhou(float offset)
    {
        // The position is captured only on the first call, so every later offset is measured from
        // that same base. For example, if the base y is 50, AddYZhou(20) gives 70, and a later
        // AddYZhou(-10) gives 40 rather than 60.
        if (original == null) original = transform.localPosition;
        transform.localPosition = new Vector3(original.Value.x, original.Value.y + offset, original.Value.z);
    }

    public void PopupLimitLiBaoWindow(bool isAuto, Action onShowWindow, Action onCloseWindow)
    {
        // The close callback is registered before the popup is shown, so it is in place when the
        // window opens.
        LimitLiBaoBtn.SetOnCloseWindow(onCloseWindow);
        LimitLiBaoBtn.ShowLiBaoPopup(isAuto, onShowWindow);
    }

    /// <summary>
    /// Re-initializes the button every time, even when there is no push ID. The button receives
    /// MaiCGShuaHuGan and the current ID, which may be null. The return value tells
    /// CheckSpecialSale whether the slot counts as visible.
    /// </summary>
    public bool RefreshHomeLimitLiBao()
    {
        var pushLiBao = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
            .GetCurPushLiBaoID();
        LimitLiBaoBtn.Init(MaiCGShuaHuGan);
        LimitLiBaoBtn.SetLiBaoData(pushLiBao);

        return pushLiBao != null;
    }

    private void MaiCGShuaHuGan()
    {
        if (GouMaiCGNeedShuaHuGan || GouMaiCGNeedShuaAlpha) mOnSaleListChange?.Invoke();
    }
}
