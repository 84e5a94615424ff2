/*
 * View behind the equipment sale banner: view models drive its inspector-assigned labels and
 * button objects through these setters, with grade and score-bonus text formatted by
 * XinZBExpansion and visibility toggled by SetActiveEx.
 */
using BrireRel;
using UnityEngine;

public class HolidaySaleBannerUIView_Equipment : HolidaySaleBannerUIViewBase
{
    [SerializeField] private UILabel labPinJie;
    [SerializeField] private UILabel labFenShuJiaCheng;

    /// <summary>
    /// These button and tip objects are only shown or hidden, through the Show methods below.
    /// </summary>
    [SerializeField] private GameObject gobjDaoGuangBtn;
    [SerializeField] private GameObject gobjTakeOffBtn;
    [SerializeField] private GameObject gobjSiWaBtn;
    [SerializeField] private GameObject gobjBlackATips;

    public void SetLabPinJie(ItemPinJie pinJie)
    {
        XinZBExpansion.SetPinJieLabel(labPinJie, pinJie);
    }

    public void SetFenShuJiaCheng(float jiaCheng)
    {
        XinZBExpansion.SetFenShuJiaChengLabel(labFenShuJiaCheng, jiaCheng);
    }
    public void ShowDaoGuangBtn(bool show)
    {
        gobjDaoGuangBtn.SetActiveEx(show);
    }
    public void ShowTakeOffBtn(bool show)
    {
        gobjTakeOffBtn.SetActiveEx(show);
    }
    public void ShowSiWaBtn(bool show)
    {
        gobjSiWaBtn.SetActiveEx(show);
    }
    public void ShowBlackATips(bool show)
    {
        gobjBlackATips.SetActiveEx(show);
    }
}
