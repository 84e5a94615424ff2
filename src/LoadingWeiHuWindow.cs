/*
 * Drives a Unity popup that either explains a blocked connection or announces a service end time,
 * each with a confirm button. Both Show methods activate the window, toggle which labels are
 * visible and replace the stored confirm callback. The notice time is shifted from a fixed +8 hour
 * offset to the local time zone before display. OnClickTryGetLoading swaps the confirm button for
 * the retry-loading object.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

public class LoadingWeiHuWindow : MonoBehaviour
{
    [SerializeField] private GameObject ObjWeiHuConfirmBth;
    [SerializeField] private GameObject ObjWeiHuTryLoading;

    [SerializeField] private GameObject GobjEndTimeTittle;
    [SerializeField] private UILabel LabWeiHuEndTime;

    [SerializeField] private UILabel LabNewVersonInfo;

    [SerializeField] private UILabel LabWeiHuPopTitle;
    [SerializeField] private UILabel LabWeiHuPopButton;
    
    /// <summary>
    /// Only one callback is kept, and each Show call overwrites the one before it.
    /// </summary>
    private Action onClickComfirm;
    
    public void SetOnClickCallback(Action callback)
    {
        onClickComfirm = callback;
    }
    
    private void Comfirm()
    {
        onClickComfirm?.Invoke();
    }

    /// <summary>
    /// Sets the title and button text from language keys, so these are set only on this path.
    /// </summary>
    public void ShowForbidTipsWindow(string info, Action onClick)
    {
        gameObject.SetActive(true);
        LabNewVersonInfo.text = info;
        GobjEndTimeTittle.SetActive(false);
        LabWeiHuEndTime.gameObject.SetActive(false);
        LabNewVersonInfo.gameObject.SetActive(true);
        LabWeiHuPopTitle.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("forbid_IP_Tips_Title");
        LabWeiHuPopButton.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("forbid_IP_Tips_info");
         
        onClickComfirm = onClick;
       
        ObjWeiHuConfirmBth.SetActive(true);
        ObjWeiHuTryLoading.SetActive(false);
    }
    
    /// <summary>
    /// Leaves the title and button text untouched, so they keep whatever was shown before.
    /// </summary>
    public void ShowWeiHuNotice(string NoticeTime, Action onClick)
    {
        gameObject.SetActive(true);
        LabWeiHuEndTime.text = TimeString2LocalTimeString(NoticeTime);
        GobjEndTimeTittle.SetActive(true);
        LabWeiHuEndTime.gameObject.SetActive(true);
        LabNewVersonInfo.gameObject.SetActive(false);
        onClickComfirm = onClick;
        
        ObjWeiHuConfirmBth.SetActive(true);
        ObjWeiHuTryLoading.SetActive(false);
    }

    private string TimeString2LocalTimeString(string target)
    {
        DateTime convertedTime;
        // On a parse failure the input string is returned unchanged.
        if (DateTime.TryParse(target, JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out convertedTime))
        {
            // Treats the source time as UTC+8. Example: 10:00 with a local offset of +9 becomes
            // 11:00, and with a local offset of 0 it becomes 02:00.
            double offset_hours = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
            convertedTime = convertedTime.AddHours(offset_hours-8);
            string sDay   = convertedTime.ToShortDateString().ToString(JinxServerTimeServiceImpl.cultureInfo);
            string sTime = Convert.ToDateTime(convertedTime.ToShortTimeString()).ToString(@"HH:mm", JinxServerTimeServiceImpl.cultureInfo);
            // The date uses the current culture's short format and the time is shown as 24-hour
            // HH:mm, with the two joined by two spaces.
            return sDay + "  " + sTime;
        }
        return target;
    }
    
    /// <summary>
    /// Hides the confirm button and shows the retry-loading object in its place.
    /// </summary>
    public void OnClickTryGetLoading()
    {
        ObjWeiHuConfirmBth.SetActive(false);
        ObjWeiHuTryLoading.SetActive(true);
    }
}
