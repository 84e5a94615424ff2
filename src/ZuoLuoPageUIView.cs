/*
 * Moves a weapon model and its particle anchor between an open and a closed pose read from two
 * marker transforms, and shows or hides guide panels, tips and a button. The two tween methods set
 * the destination for OpenTweenTarget and ParticalPoint together, so both transforms end up at the
 * same place and scale.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class ZuoLuoPageUIView : ZBPageUIViewBase
{
    #region instanceFields

    [SerializeField] private Transform weaponOpenModelPoint;
    [SerializeField] private Transform weaponCloseModelPoint;
    [SerializeField] private Transform OpenTweenTarget;
    [SerializeField] private Transform ParticalPoint;
    [SerializeField] private TweenScale TweenModelScale;
    [SerializeField] private GameObject GuideBuyWeaponPanel;
    [SerializeField] private GameObject GuideBuyWeaponPanelOpen;
    [SerializeField] private GameObject GuideBuyWeaponTips;
    [SerializeField] private GameObject GuideBuyWeaponTipsOpen;
    [SerializeField] private GameObject ShouNaBtn;

    #endregion

    #region publicMethods

    /// <summary>
    /// Picks the destination from isOpen. When open, it uses the open marker's scale and position,
    /// with the position raised 141 units on local y if showingDetail. When closed, it uses the
    /// close marker's position and scale. For example, an open marker at y=-50 with detail gives
    /// y=91. Nothing moves unless isInited is true.
    /// </summary>
    public void TweenModelToOpen(bool isOpen, bool showingDetail, bool isInited)
    {
        Vector3 target;
        Vector3 targetSacle;
        if (isOpen)
        {
            targetSacle = weaponOpenModelPoint.localScale;
            if (showingDetail)
            {
                target = new Vector3(weaponOpenModelPoint.localPosition.x, weaponOpenModelPoint.localPosition.y + 141, weaponOpenModelPoint.localPosition.z);
            }
            else
            {
                target = weaponOpenModelPoint.localPosition;
            }
        }
        else
        {
            target = weaponCloseModelPoint.localPosition;
            targetSacle = weaponCloseModelPoint.localScale;
        }
        if (isInited)
        {
            // Both transforms get the same target and 0.1-second duration so the particle anchor
            // stays on the model.
            OpenTweenTarget.DOLocalMove(target, 0.1f);
            OpenTweenTarget.DOScale(targetSacle, 0.1f);
            ParticalPoint.DOLocalMove(target, 0.1f);
            ParticalPoint.DOScale(targetSacle, 0.1f);
        }
    }

    /// <summary>
    /// Tweens only position, over 0.2 seconds, leaving scale unchanged. Both targets come from the
    /// open marker.
    /// </summary>
    public void TweenModelToDetail(bool show)
    {
        Vector3 target;
        if (show)
        {
            target = new Vector3(weaponOpenModelPoint.localPosition.x, weaponOpenModelPoint.localPosition.y + 141, weaponOpenModelPoint.localPosition.z);
        }
        else
        {
            target = weaponOpenModelPoint.localPosition;
        }

        OpenTweenTarget.DOLocalMove(target, 0.2f);
        ParticalPoint.DOLocalMove(target, 0.2f);
    }

    public void SetTweenModelScaleClose()
    {
        TweenModelScale.SetEnabledEx(false);
    }

    public void SetTweenModelScale()
    {
        TweenModelScale.SetEnabledEx(false);
        TweenModelScale.SetEnabledEx(true);
    }

    public Transform GetOpenTweenTarget()
    {
        return ParticalPoint;
    }

    public void ShowGuideBuyWeaponPanel(bool show)
    {
        GuideBuyWeaponPanel.SetActiveEx(show);
        GuideBuyWeaponPanelOpen.SetActiveEx(show);
    }

    public void ShowGuideBuyWeaponTips(bool show, bool isOpen)
    {
        // At most one tip object is active, chosen by isOpen, and neither is active when show is
        // false.
        GuideBuyWeaponTips.SetActiveEx(show && !isOpen);
        GuideBuyWeaponTipsOpen.SetActiveEx(show && isOpen);
    }

    public void ShowShouNaBtn(bool show)
    {
        ShouNaBtn.SetActiveEx(show);
    }
    #endregion
}
