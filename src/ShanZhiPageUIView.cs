/*
 * Drives the dressing page's visible state. It moves and scales the inherited ModelPoint between
 * an open and a closed anchor, toggles choose, red-point and guide markers on five slot buttons,
 * and shows or hides single buttons. TweenModelToOpen and TweenModelToDetail share moveModelPoint,
 * so whichever runs last owns the position tween, and only TweenModelToOpen changes scale. A
 * playing tween is completed before a new one starts, and OnDestroy kills tweens that are still
 * playing.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ShanZhiPageUIView : ZBPageUIViewBase
{
    [SerializeField] private Transform braButtonParent;
    [SerializeField] private Transform jinxOpenModelPoint;
    [SerializeField] private Transform jinxCloseModelPoint;
    [SerializeField] private GameObject ShiChuanEquipButton;
    [SerializeField] private GameObject ShiChuanIsEquiped;
    [SerializeField] private ShanZhiSingleListButton sprChooseHair;
    [SerializeField] private ShanZhiSingleListButton sprChooseTop;
    [SerializeField] private ShanZhiSingleListButton sprChooseHands;
    [SerializeField] private ShanZhiSingleListButton sprChooseBottom;
    [SerializeField] private ShanZhiSingleListButton sprChooseShose;
    [SerializeField] private GameObject HairRedPoint;
    [SerializeField] protected Transform XiaoDaoHangParent;
    [SerializeField] protected GameObject SpecialBoneBtn;
    [SerializeField] protected GameObject SiWaBtn;

    public Transform GetBraButtonParent() => braButtonParent;

    /// <summary>
    /// Kept so the next call can finish the previous tween first; both position methods write this
    /// field.
    /// </summary>
    Tweener moveModelPoint;
    Tweener scaleModelPoint;
    /// <summary>
    /// isOpen picks the open or closed anchor for both position and scale. showingDetail only
    /// matters when open, and it lifts the target 90 units above the open anchor: an anchor at (0,
    /// -200, 0) gives (0, -110, 0).
    /// </summary>
    public void TweenModelToOpen(bool isOpen, bool showingDetail)
    {
        Vector3 targetModels;
        Vector3 targetScale;
        if (isOpen)
        {
            targetScale = jinxOpenModelPoint.localScale;
            if (showingDetail)
            {
                targetModels = new Vector3(jinxOpenModelPoint.localPosition.x, jinxOpenModelPoint.localPosition.y + 90, jinxOpenModelPoint.localPosition.z);
            }
            else
            {
                targetModels = jinxOpenModelPoint.localPosition;
            }
        }
        else
        {
            targetModels = jinxCloseModelPoint.localPosition;
            targetScale = jinxCloseModelPoint.localScale;
        }
        
        // Completing snaps the model to the old tween's end before the new 0.1 second tween
        // starts, so two tweens never drive the same transform.
        if(moveModelPoint != null && moveModelPoint.IsActive() && moveModelPoint.IsPlaying())
        {
            moveModelPoint.Complete();
        }
        moveModelPoint = ModelPoint.DOLocalMove(targetModels, 0.1f);
        
        if(scaleModelPoint != null && scaleModelPoint.IsActive() && scaleModelPoint.IsPlaying())
        {
            scaleModelPoint.Complete();
        }
        scaleModelPoint = ModelPoint.DOScale(targetScale, 0.1f);
    }

    /// <summary>
    /// Moves only position, over 0.2 seconds and with a 141 unit lift. Scale stays as
    /// TweenModelToOpen last set it. With the open anchor at (0, -200, 0), show gives (0, -59, 0).
    /// </summary>
    public void TweenModelToDetail(bool show)
    {
        Vector3 targetModels;
        if (show)
        {
            targetModels = new Vector3(jinxOpenModelPoint.localPosition.x, jinxOpenModelPoint.localPosition.y + 141, jinxOpenModelPoint.localPosition.z);
        }
        else
        {
            targetModels = jinxOpenModelPoint.localPosition;
        }
        // The open or close move shares this field, so it is completed here before the detail move
        // replaces it.
        if (moveModelPoint != null && moveModelPoint.IsPlaying())
        {
            moveModelPoint.Complete();
        }
        moveModelPoint = ModelPoint.DOLocalMove(targetModels, 0.2f);
    }
    public void SetOnChooseHair(bool onChoose) => sprChooseHair.SetOnChoose(onChoose);
    public void SetOnChooseTop(bool onChoose) => sprChooseTop.SetOnChoose(onChoose);
    public void SetOnChooseHands(bool onChoose) => sprChooseHands.SetOnChoose(onChoose);
    public void SetOnChooseBottom(bool onChoose) => sprChooseBottom.SetOnChoose(onChoose);
    public void SetOnChooseShose(bool onChoose) => sprChooseShose.SetOnChoose(onChoose);
    public void ShowShiChuanEquipButton(bool show) => ShiChuanEquipButton.SetActiveEx(show);
    public void ShowShiChuanIsEquipedTag(bool show) => ShiChuanIsEquiped.SetActiveEx(show);
    public void ShowHairRedPoint(bool show) => sprChooseHair.ShowRedPoint(show);
    public void ShowTopRedPoint(bool show) => sprChooseTop.ShowRedPoint(show);
    public void ShowHandsRedPoint(bool show) => sprChooseHands.ShowRedPoint(show);
    public void ShowBottomRedPoint(bool show) => sprChooseBottom.ShowRedPoint(show);
    public void ShowShoseRedPoint(bool show) => sprChooseShose.ShowRedPoint(show);
    public void ShowHairGuide(bool show) => sprChooseHair.ShowGobjGuide(show);
    public void ShowTopGuide(bool show) => sprChooseTop.ShowGobjGuide(show);
    public void ShowHandsGuide(bool show) => sprChooseHands.ShowGobjGuide(show);
    public void ShowBottomGuide(bool show) => sprChooseBottom.ShowGobjGuide(show);
    public void ShowShoseGuide(bool show) => sprChooseShose.ShowGobjGuide(show);

    /// <summary>
    /// Assigning parent keeps the world position. Local position, rotation and scale are then reset
    /// so the target sits on XiaoDaoHangParent's origin, unrotated and at unit scale.
    /// </summary>
    public void SetToXiaoDaoHangChild(Transform target)
    {
        target.parent = XiaoDaoHangParent;
        target.localPosition = Vector3.zero;
        target.localEulerAngles = Vector3.zero;
        target.localScale = Vector3.one;
    }
    public void ShowSpecialBoneBtn(bool show) => SpecialBoneBtn.SetActiveEx(show);

    public void ShowSiWaBtn(bool show) => SiWaBtn.SetActiveEx(show);

    /// <summary>
    /// Kill stops the tweens where they are, without jumping to their end values. Base cleanup runs
    /// first.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (moveModelPoint != null && moveModelPoint.IsActive() && moveModelPoint.IsPlaying())
        {
            moveModelPoint.Kill();
        }
        if (scaleModelPoint != null && scaleModelPoint.IsActive() && scaleModelPoint.IsPlaying())
        {
            scaleModelPoint.Kill();
        }
    }
}
