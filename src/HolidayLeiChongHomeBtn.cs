/*
 * Shows a home-screen button for one cumulative top-up activity chosen by the serialized id.
 * InitBtn stores the click callback, looks up the data and refreshes. RefreshBtn hides the button,
 * then shows it only when the reward is not marked claimed and either progress has reached the
 * target (with red point) or the activity has not ended (with a countdown that calls RefreshBtn
 * again).
 */
using System;
using UnityEngine;
using DG.Tweening;
using Core.Kernel.Cipher;

public class HolidayLeiChongHomeBtn : MonoBehaviour
{
    [SerializeField]
    string leiChongId;
    [SerializeField]
    DaoJishiTool DaoJishi;
    [SerializeField]
    GameObject gobjRedPoint;

    HolidayLeiChongData curSaleData;
    Action<HolidayLeiChongData> mOnClickSale;

    public void InitBtn(Action<HolidayLeiChongData> onClickSale)
    {
        mOnClickSale = onClickSale;

        curSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetLeiChongDataByID(leiChongId);
        RefreshBtn();
    }

    public void RefreshBtn()
    {
        gameObject.SetActive(false);

        var curTarget= FaLaoHuHang.JieFaLaoZheng(curSaleData.LeiChongTarget);
        var theGotIsDone = FaLaoHuHang.JieFaLaoZi(HolidaySaleDataService.GetHolidayLeiChongIsGot(curSaleData.UniqueId));
        var theGotIsDoneValue = string.Format("{0}_{1}", curSaleData.UniqueId, curTarget);
        // The claimed marker is compared with UniqueId and target joined by an underscore, e.g. id
        // A and target 500 give "A_500"; a match keeps the button hidden.
        if (theGotIsDone == theGotIsDoneValue) return;

        if (FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidayLeiChongJinDu(curSaleData.UniqueId)) >= curTarget)
        {
            gobjRedPoint.SetActive(true);
            gameObject.SetActive(true);
            return;
        }

        if (curSaleData.EndActiveTime.Ticks > FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            gobjRedPoint.SetActive(false);
            gameObject.SetActive(true);

            if (DaoJishi != null)
            {
                DaoJishi.enabled = true;
                DaoJishi.StartRefreshDaoJiShi(curSaleData.EndActiveTime, RefreshBtn);
                DaoJishi.gameObject.SetActive(true);
            }
        }
    }

    void OnClickBtn()
    {
        mOnClickSale?.Invoke(curSaleData);
    }
}
