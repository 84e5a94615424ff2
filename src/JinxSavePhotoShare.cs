/*
 * Turns share requests into one send-and-report path. Each public share method stores a success
 * and a failure callback in two fields, then sends the image. For share type 2 only, it sends a
 * JSON "shareImg" command with the image path through EU_Bridge. It then reports the outcome: on
 * success the success callback runs and a share KPI goes to TaskService, and on an exception the
 * failure callback runs. The Facebook handlers near the end show localized popups and report the
 * same KPI on success.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Newtonsoft.Json;

public class JinxSavePhotoShare : MonoBehaviour
{ 
    /// <summary>
    /// 保存图片的回调
    /// </summary>
    private Action SavePhotoCallBack; 
    /// <summary>
    /// 保存图片失败的回调
    /// </summary>
    private Action FailPhotoCallBack; 
    
    /// <summary>
    /// Resolves the service from the factory on every access; the `as` cast yields null if the
    /// service is not a TimeService.
    /// </summary>
    private TimeService gmTime { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService; } }
    public static string JINX_SHARE_GET_GIFT_DATETIME_KEY { get { return GMKeys.K_T_SHAR; } }

    #region 微信、抖音、ins及Facebook分享的公共处理


    /// <summary>
    /// Overwrites any callbacks stored by an earlier call before sending, and runs synchronously,
    /// so the callbacks fire before this returns.
    /// </summary>
    private void SavePhotoAndShare(string _imgPath = null, Action _successcallback = null, Action _failcallback = null, int Sharetype = 0)
    {
        SavePhotoCallBack = _successcallback;
        FailPhotoCallBack = _failcallback;
        SavePhoto(_imgPath, Sharetype);
    }

    /// <summary>
    /// Doubled braces are literal braces for string.Format; for example, ("instagram", "a.png")
    /// gives {"cmd":"shareImg","nType":"instagram","filepath":"a.png"}.
    /// </summary>
    private string _fmt = "{{\"cmd\":\"shareImg\",\"nType\":\"{0}\",\"filepath\":\"{1}\"}}";
     

    /// <summary>
    /// 保存图片
    /// </summary>
    /// <param name="imgPath">图片本地路径</param>
    /// <param name="Sharetype">Sharetype: 0微信 1抖音 2ins 3FB</param> 
    /// 
    private void SavePhoto(string _imgPath, int Sharetype = 0)
    {
        #region android.
        try
        {
            // Stays true, so the reported outcome depends only on whether the send throws.
            bool i=true;
            if (Sharetype == 2)
            {
                EU_Bridge.Send(string.Format(_fmt,  "instagram", _imgPath));
            }   
                    // Success is reported right after the send, without waiting for any reply from
                    // the bridge.
                    OnCBSavePhotoState(i);
        }
        catch (Exception ex)
        {
            // Any exception from formatting or sending is logged and turned into a failure report.
            Debug.LogError("ex.Message===" + ex.Message);
            OnCBSavePhotoState(false);
        }
        
        #endregion 
    }

    private void OnCBSavePhotoState(bool isSuccess)
    {
        if (isSuccess)
        { 
            if (SavePhotoCallBack != null)
            { 
                SavePhotoCallBack();
                // The KPI is counted only when a success callback was supplied.
                TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHARE_SLASHANDGIRL); 
            }
        }else
        {
            if (FailPhotoCallBack != null)
            {
                FailPhotoCallBack();
            }
        }
        // Only the success callback is cleared here; the failure callback stays until the next
        // share call overwrites it.
        SavePhotoCallBack = null; 
    }

    #endregion

    #region 平台分享


    /// <summary>
    /// 保存到相册
    /// </summary>
    public void ShareClickSave(string _imgPath = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null)
    {
        // Uses the default share type 0, so no bridge message is sent and success is reported at
        // once.
        SavePhotoAndShare(_imgPath, _SuccessSavePhoto, _failSavePhoto);

    }

    /// <summary>
    /// 分享到wechat
    /// </summary>
    /// <param name="imgPath"></param>
    /// <param name="_NoInstalledcallback"></param>
    public void ShareWechat(string _imgPath = null, Action _NoInstalledcallback = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null)
    {
    }

    /// <summary>
    /// 分享到Douyin
    /// </summary>
    /// <param name="imgPath"></param>
    /// <param name="_NoInstalledcallback"></param>
    public void ShareDouyin(string _imgPath = null, Action _NoInstalledcallback = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null)
    {
        // Passes share type 2, the same as Instagram, so the bridge receives nType "instagram".
        SavePhotoAndShare(_imgPath, _SuccessSavePhoto, _failSavePhoto, 2);
    }

    /// <summary>
    /// 分享到Ins
    /// </summary>
    /// <param name="imgPath"></param>
    /// <param name="_NoInstalledcallback"></param>
    public void ShareINS(string _imgPath = null, Action _NoInstalledcallback = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null)
    {
        // On a missing app, the no-installed callback is invoked directly, so callers must pass a
        // non-null one or a NullReferenceException is thrown.
        if (IOSHelper.shareInstance.IsInstalledInstagram())
        {
            SavePhotoAndShare(_imgPath, _SuccessSavePhoto, _failSavePhoto, 2); 
        }
        else
        {
            _NoInstalledcallback();
        }
    }

    /// <summary>
    /// 分享到FB
    /// </summary>
    /// <param name="imgPath"></param>
    /// <param name="_NoInstalledcallback"></param>
    public void ShareFB(string _imgPath = null, Action _NoInstalledcallback = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null)
    {

        // Passes the private parameterless ShareFB as the success callback with share type 0, and
        // does not forward the caller's callbacks.
        SavePhotoAndShare(_imgPath, ShareFB);
    }

    /// <summary>
    /// 分享到Twitter
    /// </summary>
    /// <param name="imgPath"></param>
    /// <param name="_NoInstalledcallback"></param>
    public void ShareTwitter(string _imgPath = null, Action _NoInstalledcallback = null, Action _SuccessSavePhoto = null, Action _failSavePhoto = null) {
        // Also sends share type 2, so the bridge receives nType "instagram".
        SavePhotoAndShare(_imgPath, _SuccessSavePhoto, _failSavePhoto, 2);
    }

    #endregion

    #region facebook分享

    
    void ShareFBFailcallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(true);
        // Text comes from the language table under key "AR_FailSave_Tips".
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("AR_FailSave_Tips"));
    }


    /// <summary>
    /// 分享到FB
    /// </summary>
    private void ShareFB()
    {
    }

    private void CallFBLoginForPublish()
    {
        // Logged at error level so it shows even where info-level logs are filtered.
        Debug.LogError("CallFBLoginForPublish==");
    }

    public void Permitting()
    {
        CallFBLoginForPublish();
    }

    /// <summary>
    /// 上传成功后 发布图片
    /// </summary>
    private void ShareMyPhoto()
    {

    }


    /// <summary>
    /// 上传回调
    /// </summary>
    /// <param name="result"></param>
    private void FacebookPhotoCallback(bool isSuccess)
    {
        string desstring = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("AR_ShareFB_Sharesuccess_Tips");
        string desstring1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("AR_ShareFB_Sharefail_Tips");
        // Both texts are looked up first, and then one is picked by the outcome.
        string str = isSuccess ? desstring : desstring1;
        if (isSuccess)
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHARE_SLASHANDGIRL);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(str, false, true);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(true);
    }

    #endregion
}
