/*
 * Page view that moves the model between a pose anchor and a makeup anchor, opens or closes the
 * makeup panel by animation or by direct placement, and toggles the page's buttons and tags.
 * TweenToMakeUpPoint and MakeUpUiShow handle the moves, SetMakeupUIInit sets the starting panel
 * state, and the remaining methods only show or hide one object each.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LuFeiPageUIView : ZBPageUIViewBase
{
    [SerializeField]
    private Transform PosePoint;
    [SerializeField]
    private Transform MakeUpPoint;

    [SerializeField]
    private Transform MakeUpDetailPaPa;
    [SerializeField]
    private GameObject HideHairButton;
    [SerializeField]
    private GameObject HideMaskButton;
    [SerializeField]
    private GameObject HideOrShowHairTag;
    [SerializeField]
    private GameObject HideOrShowMaskTag;

    [SerializeField]
    private Animation MakeUpUIAnima;
    [SerializeField]
    private AnimationClip MakeUIshow;
    [SerializeField]
    private AnimationClip MakeUIclose;

    [SerializeField]
    private Transform braButtonParent;

    [SerializeField]
    private Transform MakeUpUI;
    [SerializeField]
    private Transform MakeUpCloseButton;

    [SerializeField]
    private Transform makeUpBraButtonParent;

    [SerializeField]
    protected GameObject SpecialBoneBtn;

    [SerializeField]
    protected GameObject SiWaBtn;

    [SerializeField]
    protected GameObject ZiPaiBtn;

    [SerializeField]
    protected GameObject ZiTaiBtn;

    [SerializeField]
    protected GameObject MakeUpShopBtn;

    [SerializeField]
    protected GameObject MakeUpShopBtnRed;

    /// <summary>
    /// ModelPoint is the model anchor from the base class. With isInit, position, rotation and
    /// scale snap at once. Otherwise position and scale tween linearly over time while rotation
    /// jumps immediately.
    /// </summary>
    public void TweenToMakeUpPoint(bool isMakeUp,float time,bool isInit = false)
    {
        Transform mPoint = isMakeUp ? MakeUpPoint : PosePoint;
        if (isInit)
        {
            ModelPoint.localPosition = mPoint.localPosition;
            ModelPoint.localEulerAngles = mPoint.localEulerAngles;
            ModelPoint.localScale=mPoint.localScale;
            return;
        }

        ModelPoint.TweenLocalPositon( null, mPoint.localPosition, time, Ease.Linear);
        ModelPoint.localEulerAngles = mPoint.localEulerAngles;
        ModelPoint.TweenLocalScale( null, mPoint.localScale, time, Ease.Linear);
    }

    /// <summary>
    /// With PlayAnima, the named clip moves the panel. Without it, the end positions are set
    /// directly: open puts the panel and close button at zero, closed puts the panel at y -600 and
    /// the button at x 73.8.
    /// </summary>
    public void MakeUpUiShow(bool isOpen,bool PlayAnima)
    {
        if (PlayAnima)
        {
            if (isOpen)
                MakeUpUIAnima.Play(MakeUIshow.name);
            else
                MakeUpUIAnima.Play(MakeUIclose.name);
        }
        else
        {
            if (isOpen)
            {
                MakeUpUI.localPosition = Vector3.zero;
                MakeUpCloseButton.localPosition = Vector3.zero;
            }
            else
            {
                MakeUpUI.localPosition = new Vector3(0, -600, 0);
                MakeUpCloseButton.localPosition = new Vector3(73.8f, 0, 0);
            }
        }

        // The shop button follows the open state, filtered by ShowMakeUpShopBtn.
        ShowMakeUpShopBtn(isOpen);
    }

    public void SetMakeupUIInit()
    {
        // Starting placement differs from the closed position in MakeUpUiShow by z -3000; the shop
        // button starts hidden.
        MakeUpUI.localPosition = new Vector3(0, -600, -3000);
        ShowMakeUpShopBtn(false);
    }

    public Transform GetBraButtonParent()
    {
        return braButtonParent;
    }

    public Transform GetMakeUpBraButtonParent()
    {
        return makeUpBraButtonParent;
    }

    public void ShowHideHairButton(bool show)
    {
        HideHairButton.SetActiveEx(show);
    }

    public void ShowHideMaskButton(bool show)
    {
        HideMaskButton.SetActiveEx(show);
    }

    public void ShowHideOrShowHairTag(bool show)
    {
        HideOrShowHairTag.SetActiveEx(show);
    }

    public void ShowHideOrShowMaskTag(bool show)
    {
        HideOrShowMaskTag.SetActiveEx(show);
    }

    public void ShowSpecialBoneBtn(bool show)
    {
        SpecialBoneBtn.SetActiveEx(show);
    }

    public void ShowSiWaBtn(bool show)
    {
        SiWaBtn.SetActiveEx(show);
    }

    public void ShowZiPaiBtn(bool show)
    {
        ZiPaiBtn.SetActiveEx(show);
    }

    public void ShowZiTaiBtn(bool show)
    {
        ZiTaiBtn.SetActiveEx(show);
    }

    public void ShowMakeUpShopBtn(bool show)
    {
        // The condition is constant false, so show becomes false and the shop button is hidden
        // whatever argument is passed.
        show = (false || false) ? show : false;
        MakeUpShopBtn.SetActiveEx(show);

        if (show)
        {
            // The red dot follows a flag read from local game data.
            ShowMakeUpShopBtnRed(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowMakeUpShopBtnRed());
        }
    }

    public void ShowMakeUpShopBtnRed(bool show)
    {
        MakeUpShopBtnRed.SetActiveEx(show);
    }
}
