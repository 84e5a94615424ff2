/*
 * Links the YiTong switch widgets to YiTongDataManager and runs the step-by-step YiTong guide.
 * Init must be called first: it subscribes to the manager's active and open events, which show or
 * hide the widgets, and hooks the left/right property to the label and button position. The guide
 * step is read once from saved progress; steps 1 and 3 go straight on to the next step, while
 * steps 2 and 4 show a hint and wait for the player to press the open or left/right button. When
 * YiTong is not active, the open button shows the sale banner, and closing the banner checks the
 * guide again.
 */
using System;
using PreviewLabs;
using BrireRel;
using UnityEngine;

/// <summary>
/// 异瞳控制器
/// </summary>
public class YiTongController : MonoBehaviour
{
    [SerializeField] private GameObject objActive;
    [SerializeField] private GameObject objLR;
    [SerializeField] private UILabel labPlace;
    [SerializeField] private GameObject objLRButton;

    [SerializeField] private GameObject objOpenGuide;
    [SerializeField] private GameObject objLRGuide;

    /// <summary>
    /// The left/right choice; Init adds OnChange to it, and ChangeLeftOrRight writes it back to the
    /// static YiTongDataManager.CONTROL_LEFT.
    /// </summary>
    private BindableProperty<bool> isLeft = new BindableProperty<bool>(true , YiTongDataManager.CONTROL_LEFT);
    private Action mOnClickControlLeft;
    
    private YiTongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYiTongDataManager();}
    }
    
    private ElmeTiaXiaoBaiModule GuideModule = ElmeTiaXiaoBaiModule.YiTong;

    private int _GuideStep = -1;
    /// <summary>
    /// -1 means not loaded yet. The first read takes the saved step for the module and raises
    /// anything below 1 to 1, so a saved 0 starts the guide at step 1.
    /// </summary>
    private int GuideStep
    {
        get {
            if (_GuideStep < 0) {
                int  XiaobaiStep = ElmeTiaNeiHan.GetXiaoBaiSte(GuideModule);
                if (XiaobaiStep < 1) {
                    XiaobaiStep = 1;
                }

                _GuideStep = XiaobaiStep;
            }
            return _GuideStep;
        }
        set { _GuideStep = value; }
    }

    /// <summary>
    /// The manager events are removed again in OnDestroy. Both guide hints start hidden until
    /// OnGuideFinish shows them.
    /// </summary>
    public void Init(Action onClickControlLeft)
    {
        mOnClickControlLeft = onClickControlLeft;
        dataManager.RegisterIsActiveEvent(OnChangeActiveStatus);
        dataManager.RegisterIsOpenEvent(OnChangeOpenStatus);
        isLeft.AddEvent(OnChange);
        
        objOpenGuide.SetActive(false);
        objLRGuide.SetActive(false);
    }

    private void OnChange(bool left)
    {
        labPlace.SetLocalTextEx(left ? "YiTongLeft" : "YiTongRight");
        // Moves the switch knob to local x -9 for left and 16 for right.
        objLRButton.SetLocalVector3_X(left ? -9 : 16);
    }

    private void OnChangeActiveStatus(bool status)
    {
        objActive.SetActive(status);
    }

    private void OnChangeOpenStatus(bool status)
    {
        objLR.SetActive(status);
    }

    private void OnDestroy()
    {
        dataManager.UnregisterIsActiveEvent(OnChangeActiveStatus);
        dataManager.UnregisterIsOpenEvent(OnChangeOpenStatus);
    }

    private Action onClickOpenButton;
    /// <summary>
    /// Only an active YiTong can change its open state. Otherwise the sale banner opens, and
    /// CheckGuide runs when it closes.
    /// </summary>
    private void OnClickOpen()
    {
        if (dataManager.IsActiveYiTong())
        {
            dataManager.ChangeOpenStatus();
            // This hook is set only while guide step 2 waits; pressing open then moves the guide
            // on.
            onClickOpenButton?.Invoke();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowYiTongSaleBanner(CheckGuide);
        }
    }

    private Action onClickLRButton;
    /// <summary>
    /// The flip fires the isLeft handler (OnChange) and then is saved to the static CONTROL_LEFT
    /// before both callbacks run.
    /// </summary>
    private void ChangeLeftOrRight()
    {
        isLeft.Value = !isLeft.Value;
        YiTongDataManager.CONTROL_LEFT = isLeft.Value;
        mOnClickControlLeft?.Invoke();
        onClickLRButton?.Invoke();
    }
    
    /// <summary>
    /// Starts the guide at the cached step only when YiTong is active and the module's guide is not
    /// yet finished.
    /// </summary>
    public void CheckGuide()
    {
        if (dataManager.IsActiveYiTong() && !ElmeTiaNeiHan.GetXiaoBaiAllWan(GuideModule))
        {
            ShowBlaBlaBlaGuideWindow(GuideModule, GuideStep, null, OnGuideFinish);
        }
    }
    
    private void ShowBlaBlaBlaGuideWindow(ElmeTiaXiaoBaiModule guideModule, int step, Action OnStartGuide, Action onFinish)
    {
        if (OnStartGuide != null) {
            OnStartGuide();
        }

        GuideStepInvoker.StartGuide(guideModule, step, null, onFinish);
    }
    
    private void OnGuideFinish()
    {
        // The step is read once, so only one branch runs even after StartNextGuide has raised
        // GuideStep.
        var step = GuideStep;
        if (step == 1)
        {
            StartNextGuide();
        }
        if (step == 2)
        {
            objOpenGuide.SetActive(true);
            // A one-shot hook: the first open press hides the hint, goes on to step 3 and clears
            // itself, so later presses do not advance the guide.
            onClickOpenButton = () =>
            {
                objOpenGuide.SetActive(false);
                StartNextGuide();
                onClickOpenButton = null;
            };
        }
        if (step == 3)
        {
            StartNextGuide();
        }
        if (step == 4)
        {
            objLRGuide.SetActive(true);
            // A one-shot hook like the one in step 2: the first left/right press hides the hint
            // and goes on to step 5.
            onClickLRButton = () =>
            {
                objLRGuide.SetActive(false);
                StartNextGuide();
                onClickLRButton = null;
            };
        }
        
    }

    /// <summary>
    /// Raises the cached step and starts it, with OnGuideFinish again as the finish callback. This
    /// chain is how steps 1 to 4 move forward.
    /// </summary>
    private void StartNextGuide()
    {
        GuideStep++;
        ShowBlaBlaBlaGuideWindow(GuideModule, GuideStep, null, OnGuideFinish);
    }
}
