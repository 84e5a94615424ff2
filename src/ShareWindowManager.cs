/*
 * Runs the share window: ShowShareWindow chooses the jieTu or ziPai view model, gives it the
 * texture and binds back/close to CloseWindow. A share click encodes the texture to PNG and goes
 * through ShareManager; on success a reward is granted at most once per day since the last reward,
 * swapping to the gift panel, otherwise a popup explains the result. Save clicks store the PNG in
 * the photo album and show a popup per result code. mIsOpenShare and mIsGetSyncCallback mark a
 * pending share so that, on resume from pause, a missing finish callback after two real seconds
 * shows a failure popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using BrireRel;

public class ShareWindowManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject gobjWindow;
    [SerializeField]
	private GameObject gobjShareWindwo;
	[SerializeField]
    private GameObject gobjGiftWindwo;
    [SerializeField]
	private ShareWindowUIViewModel jieTuShare;
	[SerializeField]
	private ShareWindowUIViewModel ziPaiShare;
	[SerializeField]
    private ShareWindowLeiJiGetGiftWindowViewModel LeiJiGiftWindowVM;
	
	[SerializeField]
	private GameObject simplePopupContiner;
	[SerializeField]
	private UILabel simplePopupContent;
	[SerializeField]
	private GameObject juhuaPanel;
	
	private System.Action mOnCloseWindowCallback = null;
	/// <summary>
	/// InitShareWindow runs from both Awake and ShowShareWindow; this flag keeps the callbacks from
	/// being bound twice.
	/// </summary>
	private bool isInit = false;
	
	private ShareWindowUIViewModel mCurShareModel;
	private string PicName;

	private GameStatisticsService GetGameStatisticsService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
	private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
	
	private void Awake()
	{
		InitShareWindow();
		ShowWindow (false);
		simplePopupContiner.SetActive (false);
		juhuaPanel.SetActive (false);
		
		// Pause signals from UIListenerData go to the same PauseFun as OnApplicationPause;
		// OnDestroy removes this listener by owner.
		SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, isPause =>
		{
			PauseFun (isPause);
		}, true);
	}

	public void ShowShareWindow(System.Action onCloseWindow, bool isJieTu, Texture2D texture2D, bool needShowSaveBtn)
	{
		// All three views are hidden first so only the model chosen below ends up visible.
		InitShareWindow();
		// The vintage effect is turned off while the window is open and back on in CloseWindow.
		SetLvJingShow(false);
		mOnCloseWindowCallback = onCloseWindow;
		ShowWindow(true);
		ziPaiShare.HideView();
		jieTuShare.HideView();
		LeiJiGiftWindowVM.HideView();
		gobjShareWindwo.SetActive(true);
		gobjGiftWindwo.SetActive(false);

		mCurShareModel = isJieTu ? jieTuShare : ziPaiShare;
		mCurShareModel.ShowView(true);
		mCurShareModel.SetShareWindow(texture2D, needShowSaveBtn);
		mCurShareModel.ShowAnimation();
		SetAndBackBtn();
	}

	private void SetAndBackBtn()
	{
		AlneNorADManager.SetonClickAndBackBth(CloseWindow);
	}

	private void InitShareWindow()
	{
		if (isInit) return;
		isInit = true;

		jieTuShare.SetCallback(ClickShareBtn, ClickSaveImage);
		ziPaiShare.SetCallback(ClickShareBtn, ClickSaveImage);
        LeiJiGiftWindowVM.gameObject.SetActive(true);
        // Reopens whichever model ShowShareWindow last chose, so it relies on mCurShareModel
        // having been set before the gift window is closed.
        LeiJiGiftWindowVM.IniteCloseWindowDo(() =>
        {
            mCurShareModel.ShowView(true);
            SetLvJingShow(false);
        });
	}

	private void CloseWindow()
	{
		ShowWindow (false);
		mOnCloseWindowCallback?.Invoke();
		SetLvJingShow (true);
		simplePopupContiner.SetActive (false);
		juhuaPanel.SetActive (false);
	}

	private void ShowWindow(bool show)
	{
		gobjWindow.SetActive (show);
	}

	private void GetShareReward()
	{
		// Same one-day rule as the button's red point: a reward is given once server time reaches
		// the last reward time plus one day, e.g. last reward at 20:00, a share at 19:59 the next
		// day only shows the AR_ShareFB_Sharesuccess_Tips popup.
		long lastShareGiftTicks = FaLaoHuHang.JieFaLaoChang(GetGameStatisticsService.GetLastShareGiftDate());
		System.DateTime lastShareGiftDate = new System.DateTime(lastShareGiftTicks);
		long nextShareGiftTicks = lastShareGiftDate.AddDays(1).Ticks;
		
		string nowDateMs = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
		long nowDateTicks = FaLaoHuHang.JieFaLaoChang(nowDateMs);
		if (nowDateTicks >= nextShareGiftTicks)
		{
            gobjShareWindwo.SetActive(false);
            gobjGiftWindwo.SetActive(true);
            SetLvJingShow(true);
            // The reward date and day count are updated before the CJHeiDongBi reward is
            // collected, with the amount FaLaoHuHang.JiaFaLao(30) returns.
            GetGameStatisticsService.SetLastShareGiftDate();
            GetGameStatisticsService.AddShareLeiJiDays();
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure("CJHeiDongBi", FaLaoHuHang.JiaFaLao(30), "ShareWindowManager", "GetShareReward");
            // While the gift panel is up, back closes only that panel instead of the whole window.
            AlneNorADManager.SetonClickAndBackBth(CloseGiftWindow);
            // The current model is asked to refresh after the stored date and count change.
            mCurShareModel.AutoRefreshData();
        }
		else
		{
			ShowSimplePopupByLocalKey("AR_ShareFB_Sharesuccess_Tips");
		}

	}

	private void CloseGiftWindow()
	{
		// Restores the share panel and rebinds back to CloseWindow, undoing GetShareReward's panel
		// swap.
		gobjShareWindwo.SetActive(true);
		gobjGiftWindwo.SetActive(false);
		SetLvJingShow(false);
		SetAndBackBtn();
	}

	private void SetLvJingShow(bool enable)
    {
        if (SceneManager.GetActiveScene().name == "SC_Game")
        {
            if (enable)
            {
                NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.NotifShowVintageFast);
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.NotifHideVintageFast);
            }
        }
        else
            if (GameGate.sharedInstance._OpenLvjing())
                ContralPostEffect.SetVintageFastEnable(enable);
	}
	
	private void ClickLeiJiGiftBtn()
	{
		// LeiJiGiftWindowVM's close action bound in InitShareWindow reverses these steps.
		SetLvJingShow(true);
		LeiJiGiftWindowVM.ShowView(true);
		mCurShareModel.HideView();
	}

    private void ClickShareBtn(ShareWay shareWay, string picName, Texture2D saveTexture2D)
    {
		// startShare marks a share as pending for PauseFun; the finish callback clears that state
		// before rewarding or showing the message.
		ShareManager.ShareTexture(shareWay, picName, saveTexture2D.EncodeToPNG(), () =>
		{
	        mIsOpenShare = true;
	        mIsGetSyncCallback = false;
	        JuhuaShow(true);
        }, (success, msg) =>
		{
	        mIsOpenShare = false;
		    mIsGetSyncCallback = true;
	        JuhuaShow(false);
	        if (success)
	        {
		        GetShareReward();
	        }
	        else
	        {
		        ShowSimplePopup(msg);
	        }
        });
    }

    private void ClickSaveImage(string picName, Texture2D saveTexture2D)
    {
	    JuhuaShow(true);
	    
	    SaveImageToPhotoAlbum.SaveToPhotoAlbum(picName, saveTexture2D.EncodeToPNG(), (err_code, err_msg) =>
	    {
		    JuhuaShow(false);
		    // Codes other than these three constants show no popup, though the loading panel is
		    // still hidden.
		    switch (err_code)
		    {
			    case AppConstant.SAVE_IMAGE_FAILED_PERSISSIONDENIED:
				    // -999 : 未获得系统权限
				    ShowSimplePopupByLocalKey("Save_Successfully_ChuCunNotOpen");
				    break;
			    case AppConstant.SAVE_IMAGE_SUCCESS:
				    ShowSimplePopupByLocalKey("Save_Successfully_GoPhotoCheck");
				    break;
			    case AppConstant.SAVE_IMAGE_FAILED_ERROR:
				    ShowSimplePopupByLocalKey("AR_FailSave_Tips");
				    break;
		    }
	    });
    }

    private void ShowSimplePopupByLocalKey(string msgLocalKey)
    {
	    string msg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(msgLocalKey);
	    ShowSimplePopup (msg);
    }

    private void ShowSimplePopup(string simpleMessage)
    {
	    // Deactivating then reactivating the container re-runs its OnDisable/OnEnable even when a
	    // popup is already showing.
	    simplePopupContiner.SetActive (false);
	    mAudioService.PlayYinXiao ("SFX_Window", 1.0f);
	    simplePopupContent.text = simpleMessage;
	    simplePopupContiner.SetActive (true);
    }

    public void JuhuaShow(bool show)
    {
	    juhuaPanel.SetActive(show);
    }

    private void OnApplicationPause(bool pause)
    {
        PauseFun(pause);
    }

    private void PauseFun(bool pause)
    {
        // Acts only on resume with a share still pending; clearing mIsOpenShare stops later
        // resumes from restarting the wait.
        if (!pause && mIsOpenShare)
        {
            Debug.Log("mIsOpenPay==="+mIsOpenShare);
            mIsOpenShare = false;
            string strFunName = "WaitCallOnShareResult";
            // Stopping by name before starting keeps at most one wait running.
            StopCoroutine(strFunName);
            StartCoroutine(strFunName);
        }
    }

    public bool mIsGetSyncCallback;
    IEnumerator WaitCallOnShareResult()
    {
	    Debug.Log("WaitCallOnShareResult===");
	    // Real time is used so the two seconds pass even if Time.timeScale is zero.
	    yield return new WaitForSecondsRealtime(2);
	    Debug.Log("mIsGetSyncCallback==="+mIsGetSyncCallback);
	    // 超过2秒没有取回原生数据，直接提示分享失败
	    if (!mIsGetSyncCallback)
	    {
		    mIsGetSyncCallback = true;
		    JuhuaShow(false);
		    ShowSimplePopupByLocalKey("ShareTips_Failed");
	    }
    }

    private System.Action mOnFinishShare;
    private bool mIsOpenShare;
    private void OnDestroy()
    {
        SingleTon<UIListenerData>.ShareSingleTon.RemoveAllListeningByObject(this);
    }
}
