/*
 * Sale item view that adds one tag object, which ShowGobjShuangBeiTag shows or hides.
 */
using BrireRel;
using UnityEngine;

public class XunBaoSaleItemUIView : XunBaoSaleItemUIViewBase
{
    [SerializeField]
    private GameObject gobjShuangBeiTag;

    public void ShowGobjShuangBeiTag(bool show)
    {
        gobjShuangBeiTag.SetActiveEx(show);
    }
}
