/*
 * A life bar view whose setters push a count, slider fill, bar color, icon sprite and disc
 * visibility into their widgets. It also runs a two-step tween on the disc. PreChangeToPerfectBar
 * grows the disc to 1.5 over 0.04 s. ChangeToPerfectBar then swaps in the perfect sprite and
 * scales to 1.2 over 0.25 s. ChangeToNormalBar restores the plain sprite and unit scale at once.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class LifeBarView : ViewBase {
    [SerializeField]
    private UILabel LabLiftCount;

    [SerializeField]
    private UISlider SliderXue;

    [SerializeField]
    private UISprite SprLifeBarVale;

    [SerializeField]
    private UISprite SprXueIcon;

    /// <summary>
    /// 动态圆盘
    /// </summary>
    [SerializeField]
    private GameObject GobjYuanPan;
    private const float ToPefectTweenTime = 0.04f;
    private const float ToPefectTweenScale = 1.5f;

    const float shrinkTime = 0.25f;
    const float shrinkScale = 1.2f;



    public void SetXueCount(float Count) {
        // The count is shown through float ToString, so 3 displays as "3" and 2.5 as "2.5".
        this.LabLiftCount.SetTextEx(Count.ToString());
    }
    public void SetSliderXue(float Value) {
        SliderXue.SetValueEx(Value);
    }

    public void SetLifeBarValeColor(Color32 CurClor) {
        SprLifeBarVale.SetColorEx(CurClor);

    }
    public void SetXueIconSpr(string SprName) {
        SprXueIcon.SetSpriteNameEx(SprName);
    }
    public void ShowXueICON(bool iSShow) {
        GobjYuanPan.SetActiveEx(iSShow);
    }

    public void PreChangeToPerfectBar() {

        // OnComplete chains ChangeToPerfectBar, so it runs as soon as the grow tween ends.
        GobjYuanPan.transform.DOScale(Vector3.one * ToPefectTweenScale, ToPefectTweenTime).SetEase(Ease.Linear).
            OnComplete(ChangeToPerfectBar);

    }
    public void ChangeToPerfectBar() {

        SetXueIconSpr("yuanpan_perfect");
        GobjYuanPan.transform.DOScale(Vector3.one * shrinkScale, shrinkTime).SetEase(Ease.Linear);


    }
    public void ChangeToNormalBar() {
        SetXueIconSpr("yuanpan");
        GobjYuanPan.transform.localScale = Vector3.one;
    }



}
