/*
 * Runs the fever multiplier picker window. A pointer tween sweeps across four triggers until it is
 * stopped; a coroutine then checks which trigger's bounds the pointer's box collider overlaps and
 * stores that trigger's multiple in the data manager. When a multiple above zero is already stored
 * on opening, the pointer is placed on the matching trigger instead of moving, and the confirm
 * button is shown. The shared field current holds the chosen trigger across refreshes, and
 * ZhiZhenCoroutine holds the running check. Starting fever, paid or not, calls FeverModeStart and
 * then CloseWindow, which runs the caller's close callback and hides the view.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;


[RequireComponent(typeof(WuSuoPuFeverTapUIView))]
public class WuSuoPuFeverTapUIViewModel : ViewModeBase<WuSuoPuFeverTapUIView>
{
    [SerializeField]
    private TweenPosition zhiZhenTP;

    [SerializeField]
    private WuSuoPuFeverTapTrigger x1;

    [SerializeField]
    private WuSuoPuFeverTapTrigger x2;

    [SerializeField]
    private WuSuoPuFeverTapTrigger x3;

    [SerializeField]
    private WuSuoPuFeverTapTrigger x5;

    /// <summary>
    /// Trigger now highlighted; null until a multiple is shown or detected, and not cleared on
    /// reopening, so RefreshUI turns its highlight off before a new spin.
    /// </summary>
    private WuSuoPuFeverTapTrigger current;

    private Action mOnCloseWindow;

    private const string audioName = "KejiTaskIn";

    private WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    private AudioService audioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// Set true in OnReadyShowView and false in OnAfterHideView, so it follows the base view's show
    /// and hide cycle.
    /// </summary>
    public bool IsShowing { get; private set; }

    public void InitFeverTapWindow()
    {
        HideView();
    }

    /// <summary>
    /// The close callback is stored first, RefreshUI sets up the pointer and buttons before the
    /// view becomes visible, and the back button is bound to CloseWindow last.
    /// </summary>
    public void ShowFeverTapWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        RefreshUI();
        ShowView(true);
        SetBackButtonFunc();
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        IsShowing = true;
    }

    protected override void OnAfterHideView()
    {
        base.OnAfterHideView();
        IsShowing = false;
    }

    /// <summary>
    /// Handle of the latest intersection check, kept so a new stop or OnCloseEvent can stop it
    /// first.
    /// </summary>
    private Coroutine ZhiZhenCoroutine;

    private BindableProperty<bool> showStopBtnGuide = new BindableProperty<bool>(true);

    /// <summary>
    /// A stored multiple above zero freezes the tween and moves the pointer to that trigger's
    /// centerX; for example, a stored 3 selects x3 and calls SetIsX5Button(false). Zero or less
    /// restarts the tween from its beginning, shows the stop button and starts the loop audio. Any
    /// positive value other than 1, 2, 3 or 5 throws.
    /// </summary>
    private void RefreshUI()
    {
        // The value is read with false and passed through FaLaoHuHang.JieFaLaoZheng, while the
        // stores below go through FaLaoHuHang.JiaFaLao, so values are written and read through
        // this pair of calls.
        int feverMultiple = FaLaoHuHang.JieFaLaoZheng(dataManager.GetFeverMultiple(false));
        Debug.Log("feverMultiple===" + feverMultiple);
        if (feverMultiple > 0)
        {
            zhiZhenTP.enabled = false;
            mUIView.ShowStopBtn(false);
            mUIView.ShowComfirmBtn(true);
            switch (feverMultiple)
            {
                case 1:
                    current = x1;
                    break;
                case 2:
                    current = x2;
                    break;
                case 3:
                    current = x3;
                    break;
                case 5:
                    current = x5;
                    break;
                default:
                    throw new Exception("未知的倍数===" + feverMultiple);
            }
            current.EnableCurrentTweenAlpha(true);
            Transform ctf = zhiZhenTP.transform;
            Vector3 localPosition = ctf.localPosition;
            // Only x changes; y and z are kept from the pointer's current position.
            ctf.localPosition = new Vector3(current.centerX, localPosition.y, localPosition.z);
            mUIView.SetIsX5Button(x5.Equals(current));
        }
        else
        {
            zhiZhenTP.ResetToBeginning();
            zhiZhenTP.enabled = true;
            mUIView.ShowStopBtn(true);
            mUIView.ShowComfirmBtn(false);
            if (current != null)
            {
                current.EnableCurrentTweenAlpha(false);
            }
            audioService.PlayLoopAudio(audioName, 1f);
        }
    }

    /// <summary>
    /// Stops the running intersection check, if any, and the loop audio, without hiding the view.
    /// </summary>
    public void OnCloseEvent()
    {
        if (ZhiZhenCoroutine != null)
        {
            StopCoroutine(ZhiZhenCoroutine);
        }
        audioService.StopAudio(audioName);
    }

    private void SetBackButtonFunc()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void StopRoll()
    {
        RealStopRoll(null);
    }

    /// <summary>
    /// Freezes the pointer, hides the stop button and replaces any running check with a new one;
    /// onStop runs at the very end of that check.
    /// </summary>
    private void RealStopRoll(Action onStop)
    {
        audioService.StopAudio(audioName);
        zhiZhenTP.enabled = false;
        mUIView.ShowStopBtn(false);
        if (ZhiZhenCoroutine != null)
        {
            StopCoroutine(ZhiZhenCoroutine);
        }
        ZhiZhenCoroutine = StartCoroutine(CheckZhiZhenIntersects(onStop));
    }

    private void StartFever()
    {
        dataManager.FeverModeStart();
        CloseWindow();
    }

    /// <summary>
    /// With 666 or more diamonds, for example 700, the balance is charged -fee, the multiple is
    /// forced to 5 and fever starts. With fewer, for example 600, the diamond sale window opens;
    /// its first callback closes the currency sale window and retries this method, and
    /// SetBackButtonFunc is handed over as the second callback.
    /// </summary>
    private void DiamondStartFever()
    {
        int jewel = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
        int fee = 666;
        if (jewel >= fee)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-fee), "WuSuoPuFeverTapUIViewModel", "DiamondStartFever", true, true, true);
            dataManager.SetFeverMultiple(FaLaoHuHang.JiaFaLao(5), true);
            StartFever();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                DiamondStartFever();
            }, SetBackButtonFunc);
        }
    }

    /// <summary>
    /// Shared exit for StartFever and the back button: the caller's close callback runs first, then
    /// the audio stops and the view hides.
    /// </summary>
    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        audioService.StopAudio(audioName);
        StopCoroutine(nameof(CheckZhiZhenIntersects));
        HideView();
    }

    /// <summary>
    /// Waits for the end of the frame so the bounds are read after this frame's updates, then tests
    /// x1, x2, x3 and x5 in that order and takes the first overlap; if none overlaps, current keeps
    /// its earlier value.
    /// </summary>
    private IEnumerator CheckZhiZhenIntersects(Action onStop)
    {
        yield return new WaitForEndOfFrame();
        Bounds whereZhiZhenProbablyWillStop = zhiZhenTP.GetComponent<BoxCollider>().bounds;
        if (whereZhiZhenProbablyWillStop.Intersects(x1.Bounds))
        {
            current = x1;
        }
        else if (whereZhiZhenProbablyWillStop.Intersects(x2.Bounds))
        {
            current = x2;
        }
        else if (whereZhiZhenProbablyWillStop.Intersects(x3.Bounds))
        {
            current = x3;
        }
        else if (whereZhiZhenProbablyWillStop.Intersects(x5.Bounds))
        {
            current = x5;
        }
        if (current != null)
        {
            current.EnableCurrentTweenAlpha(true);
            current.PlayAudio();
            // The trigger's FeverMultipleType cast to int becomes the stored multiple, so the next
            // RefreshUI sees it above zero and shows this result instead of spinning.
            dataManager.SetFeverMultiple(FaLaoHuHang.JiaFaLao((int)current.FeverMultipleType), true);
        }
        // Runs even when no trigger was found, which leaves the non-x5 button state.
        mUIView.SetIsX5Button(x5.Equals(current));
        mUIView.ShowComfirmBtn(true);
        onStop?.Invoke();
    }
}
