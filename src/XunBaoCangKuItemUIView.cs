/*
 * Item view that extends XunBaoYuItemUIView with an unlock level label, a price label, two
 * one-shot effects, a red point, a guide marker and paired normal and ten-mode objects. Both
 * effects are hidden during initialization. They are replayed later by switching them off and then
 * on, and SetTenState chooses which set of each pair is visible.
 */
using BrireRel;
using UnityEngine;

public class XunBaoCangKuItemUIView : XunBaoYuItemUIView
{
    [SerializeField]
    private UILabel labUnlockLevel;

    [SerializeField]
    private UILabel labPrice;

    [SerializeField]
    private GameObject gobjJieSuoTeXiao;
    [SerializeField]
    private GameObject gobjGetYuTeXiao;
    [SerializeField]
    private GameObject gobjMaxBeiBaoRedPoint;
    [SerializeField]
    private GameObject gobjGuide;

    [SerializeField]
    private GameObject gobjNormalHaveYu;
    [SerializeField]
    private GameObject gobjTenHaveYu;
    [SerializeField]
    private GameObject gobjNormalGetTeXiao;
    [SerializeField]
    private GameObject gobjTenGetTeXiao;
    [SerializeField]
    private GameObject gobjNormalNoFish;
    [SerializeField]
    private GameObject gobjTenNoFish;

    protected override void DoInitialize()
    {
        // Base initialization runs first, so the inherited setup is complete before the two
        // effects are hidden.
        base.DoInitialize();
        gobjJieSuoTeXiao.SetActiveEx(false);
        gobjGetYuTeXiao.SetActiveEx(false);
    }

    public void SetUnlockLevel(int level)
    {
        // For example, level 3 is shown as "Lv.3".
        labUnlockLevel.SetTextEx($"Lv.{level}");
    }

    public void SetYuPrice(float price)
    {
        labPrice.SetTextEx(price);
    }

    public void ShowGobjJieSuoTeXiao()
    {
        // Deactivating the effect before reactivating it lets it restart even while it is already
        // showing, because activation fires its components' enable logic again.
        gobjJieSuoTeXiao.SetActiveEx(false);
        gobjJieSuoTeXiao.SetActiveEx(true);
    }

    public void ShowGobjGetYuTeXiao()
    {
        // Uses the same off-then-on restart as the unlock effect.
        gobjGetYuTeXiao.SetActiveEx(false);
        gobjGetYuTeXiao.SetActiveEx(true);
    }

    public void ShowMaxBeiBaoRedPoint(bool show)
    {
        gobjMaxBeiBaoRedPoint.SetActive(show);
    }

    public void ShowGuide(bool show)
    {
        gobjGuide.SetActive(show);
    }

    public void SetTenState(bool isTen)
    {
        // Exactly one object of each normal/ten pair stays active: isTen true shows the three ten
        // objects and hides the three normal ones.
        gobjNormalHaveYu.SetActiveEx(!isTen);
        gobjNormalGetTeXiao.SetActiveEx(!isTen);
        gobjNormalNoFish.SetActiveEx(!isTen);
        gobjTenHaveYu.SetActiveEx(isTen);
        gobjTenGetTeXiao.SetActiveEx(isTen);
        gobjTenNoFish.SetActiveEx(isTen);
    }
}
