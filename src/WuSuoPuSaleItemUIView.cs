/*
 * Adds a serialized tag object to the sale item view so callers can show or hide it.
 */
using UnityEngine;
using BrireRel;

public class WuSuoPuSaleItemUIView : WuSuoPuSaleItemUIViewBase
{
    [SerializeField]
    GameObject gobjShuangBeiTag;

    public void ShowGobjShuangBeiTag(bool show)
    {
        gobjShuangBeiTag.SetActiveEx(show);
    }
}
