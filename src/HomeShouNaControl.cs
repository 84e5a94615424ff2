/*
 * Gives the home screen's controller one method per element to show or hide, tint, rotate or
 * label, so callers never touch the serialized objects directly. Show and hide calls go through
 * UIViewEx.SetActiveEx, which accepts both GameObject and Transform fields. The rotation of
 * GobjShounaJiahao can be set at once or animated with a DOTween tween. All references are
 * assigned in the inspector.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HomeShouNaControl : ViewBase
{
    [SerializeField] private GameObject DownPanleNewParent;

    [SerializeField] private GameObject DownPanleNew;

    [SerializeField] private Transform GobjShounaJiahao;
    [SerializeField] private GameObject MailBthNewTips;

    [SerializeField] private Transform GobjDalyCoffee;
    [SerializeField] private GameObject GobjDailyTaskBtnNewTips;

    [SerializeField] private Transform ADQianDaoBtn;
    [SerializeField] private GameObject ADQianDaoBtnNewTips;

    [SerializeField] private GameObject GobjListPaPa;

    [SerializeField] private GameObject TapSignBtnNew;

    [SerializeField] private GameObject TapSignBtn;

    [SerializeField] private Transform LvGiftBtn;
    [SerializeField] private UILabel labLvGiftBtnLvl;
    [SerializeField] private UILabel LvGiftCiShulable;
    [SerializeField] private GameObject LvGiftCiShuIcon;

    public void ShowDownPanleNewParent(bool show)
    {
        UIViewEx.SetActiveEx(DownPanleNewParent, show);
    }

    /// <summary>
    /// Applies the angles at once as local Euler angles, with no animation. Use it for an instant
    /// state such as the starting pose.
    /// </summary>
    public void SetGobjShounaJiahaoAngles(Vector3 Angles)
    {
        GobjShounaJiahao.localEulerAngles = Angles;
    }

    /// <summary>
    /// Starts a DOTween local rotation toward Angles over Movetime seconds and returns at once. The
    /// tween is not kept here, so it cannot be cancelled or awaited through this class.
    /// </summary>
    public void DoGobjShounaJiahaoAngles(Vector3 Angles, float Movetime)
    {
        GobjShounaJiahao.DOLocalRotate(Angles, Movetime);
    }

    public void ShowGobjListPaPa(bool show)
    {
        UIViewEx.SetActiveEx(GobjListPaPa, show);
    }

    public void ShowMailBthNewTips(bool show)
    {
        UIViewEx.SetActiveEx(MailBthNewTips, show);
    }

    /// <summary>
    /// LvGiftBtn is a Transform, so this uses the Transform form of SetActiveEx, the same as
    /// GobjDalyCoffee and ADQianDaoBtn.
    /// </summary>
    public void ShowLvGiftBtn(bool show)
    {
        UIViewEx.SetActiveEx(LvGiftBtn, show);
    }

    public void ShowGobjDalyCoffee(bool show)
    {
        UIViewEx.SetActiveEx(GobjDalyCoffee, show);
    }


    public void ShowDownPanleNew(bool show)
    {
        UIViewEx.SetActiveEx(DownPanleNew, show);
    }

    public void ShowGobjDailyTaskBtnNewTips(bool show)
    {
        UIViewEx.SetActiveEx(GobjDailyTaskBtnNewTips, show);
    }

    public void ShowADQianDaoBtn(bool show)
    {
        UIViewEx.SetActiveEx(ADQianDaoBtn, show);
    }

    public void ShowADQianDaoBtnNewTips(bool show)
    {
        UIViewEx.SetActiveEx(ADQianDaoBtnNewTips, show);
    }

    public void SetlabLvGiftBtnLvl(string text)
    {
    }

    /// <summary>
    /// Passes the integer straight to SetTextEx, which does the conversion to text.
    /// </summary>
    public void SetLvGiftCiShulable(int count)
    {
        UIViewEx.SetTextEx(LvGiftCiShulable, count);
    }

    public void ShowLvGiftCiShuIcon(bool show)
    {
        UIViewEx.SetActiveEx(LvGiftCiShuIcon, show);
    }

    public void ShowTapSignBtn(bool show)
    {
        UIViewEx.SetActiveEx(TapSignBtn, show);
    }

    public void ShowTapSignBtnNew(bool show)
    {
        UIViewEx.SetActiveEx(TapSignBtnNew, show);
    }
}
