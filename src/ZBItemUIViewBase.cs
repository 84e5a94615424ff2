/*
 * Item cell view for equipment parts. It adds a model parent transform, buff and try-on markers, a
 * quality label and owned-background colouring to the base item view.
 */
using BrireRel;
using UnityEngine;

public class ZBItemUIViewBase : ShiYongItemViewBase
{
    [SerializeField]
    protected Transform ModelParent;

    [SerializeField]
    protected GameObject GobjBuff;

    [SerializeField]
    private GameObject GobjTryBiaoshi;

    [SerializeField]
    protected UISprite OwnBg;

    [SerializeField]
    protected UILabel LabPinJie;

    public Transform GetModelParent()
    {
        return ModelParent;
    }

    public void ShowGobjBuff(bool show)
    {
        GobjBuff.SetActiveEx(show);
    }

    public void ShowGobjTryBiaoshi(bool show)
    {
        GobjTryBiaoshi.SetActiveEx(show);
    }

    public void ChangeBgColorN(ItemPinJie pinJie)
    {
        // The grade argument is ignored here. A not-owned item always gets the same grey (132,
        // 132, 132) background with alpha 52.
        SetItemIsOwn(false);
        OwnBg.SetColorEx(new Color32(132, 132, 132, 52));
    }

    public void ChangeBgColorY(ItemPinJie pinJie)
    {
        SetItemIsOwn(true);
        OwnBg.SetPinJieBg(pinJie);
    }

    public void SetLabPinJie(ItemPinJie pinJie)
    {
        LabPinJie.SetPinJieLabel(pinJie);
    }
}
