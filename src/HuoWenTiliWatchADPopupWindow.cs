/*
 * Popup for watching an ad in a limit-times battle. ShowWatchADWindow picks the last or current
 * week's service, stores the callbacks and fills the tips and count labels only during ChongCiQi.
 * The ad button goes through ShowGuangGaoJuanWindows. One branch waits in a coroutine before
 * showing the ad, and the other succeeds directly. Success runs the caller's callback and destroys
 * the window.
 */
using BrireRel;
using System; 
using System.Collections;
using UnityEngine; 

/// <summary>
/// 活闻体力重刺期看广告
/// </summary>
public class HuoWenTiliWatchADPopupWindow : MonoBehaviour
{

    [SerializeField]
    private UILabel labTimes;

    [SerializeField]
    private GameObject gobjChongCiQiTips;
    [SerializeField]
    private UILabel labChongCiQiTips;

    Action watchADSuccessCallBack;
    Action<string> watchADFailCallBack;
    private ILimitTimesBattleRuKouService manager;

    #region 坯体创建

    public void ShowWatchADWindow(Action watchADSuccessCallBack, Action<string> watchADFailCallBack,  bool isLast)
    {
        if (isLast)
        {
            manager = JinxServiceFactory.SharedJinxServiceFactory().GetLastLimitTimesBattleRuKou();//上周
        }
        else
        {
            manager = JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitTimesBattleRuKou();//本周
        }
        this.watchADSuccessCallBack = watchADSuccessCallBack;
        this.watchADFailCallBack = watchADFailCallBack;
        if (manager.IsInChongCiQi())
        {
            gobjChongCiQiTips.SetActive(true);
            int max = manager.WatchADAddCJJoinTimesMax();
            int cur = manager.GetWatchADAddCJJoinTimes();
            double reminDays = manager.GetStartChongCiLessDays();
            labChongCiQiTips.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFormatLanguage("HuoWenBattleChongCiAdTimesTips", max, reminDays));
            // Shows remaining over max. For example, max 3 with 1 already watched shows "2 / 3".
            labTimes.text = string.Format("{0} / {1}", max - cur, max);
        }
        else
        {
            // Outside ChongCiQi, labTimes keeps whatever text it already had.
            gobjChongCiQiTips.SetActive(false);
        }
    }
     
    private void ClickADBtn()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(()=> {
            // Stopping by name first keeps repeated clicks from running two WatchAD coroutines.
            // StopCoroutine(string) only finds coroutines started by name.
            StopCoroutine("WatchAD");
            StartCoroutine("WatchAD");
        },  () =>
        {
            WatchADSuccessCallBack();
        }, WatchADFailCallBack);
    }

    IEnumerator WatchAD()
    {
        // Buttons stay frozen and the loading indicator stays up for the whole wait, so no other
        // click can land before the ad.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(WatchADSuccessCallBack, WatchADFailCallBack, ADWeiZhi.AddHuoDongBiLimit);
    }

    private void WatchADSuccessCallBack()
    {
        watchADSuccessCallBack?.Invoke();
        CloseWindow();
    }


    private void CloseWindow()
    {
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Failure leaves the window open, and only success closes it.
    /// </summary>
    private void WatchADFailCallBack(string msg)
    {
        watchADFailCallBack?.Invoke(msg);
    }

    #endregion
}
