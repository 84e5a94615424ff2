/*
 * Holds inspector-assigned references to the detail panel's tags, buttons, buff label and guide
 * objects. It exposes one method per object so other code can switch visibility or set text
 * without reaching the objects directly. Each method passes its field and argument to
 * UIViewEx.SetActiveEx or SetTextEx, and the view keeps no state of its own beyond these
 * references.
 */
using UnityEngine;

public class ZuoLuoDetailUIView : ZBDetailUIViewBase
{
    [SerializeField]
    private GameObject IntroButton;
    [SerializeField]
    private GameObject BuffButton;
    [SerializeField]
    private GameObject BuffNeiRong;
    [SerializeField]
    private UILabel BuffIntorLab;
    [SerializeField]
    private GameObject EffectTag;
    [SerializeField]
    private GameObject MaxLevelTag;
    [SerializeField]
    private GameObject BrokedButton;
    [SerializeField]
    private GameObject OwnButtons;
    [SerializeField]
    private GameObject GuideCloseButton;
    [SerializeField]
    private GameObject GuideBuyWeapon;
    [SerializeField]
    private GameObject GuideUpgradeWeapon;

    public void ShowEffectTag(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(EffectTag, show);
    }

    public void ShowMaxLevelTag(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(MaxLevelTag, show);
    }

    public void ShowBrokedTagButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(BrokedButton, show);
    }

    public void ShowOwnButtons(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(OwnButtons, show);
    }

    /// <summary>
    /// Only changes the text. Whether the buff content is shown is decided separately by
    /// SetHaveBuffStatus.
    /// </summary>
    public void SetBuffIntorLab(string text)
    {
        BrireRel.UIViewEx.SetTextEx(BuffIntorLab, text);
    }

    public void ShowIntroButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(IntroButton, show);
    }

    public void ShowBuffButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(BuffButton, show);
    }

    /// <summary>
    /// The argument means whether a buff exists rather than a plain show flag, and it drives the
    /// visibility of the BuffNeiRong object.
    /// </summary>
    public void SetHaveBuffStatus(bool have)
    {
        BrireRel.UIViewEx.SetActiveEx(BuffNeiRong, have);
    }


    /// <summary>
    /// The guide methods switch objects used by guide steps. Each one is independent, so callers
    /// hide the previous guide object themselves.
    /// </summary>
    public void ShowGuideCloseButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GuideCloseButton, show);
    }


    public void ShowGuideBuyWeapon(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GuideBuyWeapon, show);
    }

    /// <summary>
    /// Despite the Set prefix, this behaves like the Show methods and only toggles visibility.
    /// </summary>
    public void SetGuideUpgradeWeapon(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GuideUpgradeWeapon, show);
    }
}
