/*
 * Sale item view that adds a toggle for the double-reward marker to the shared sale buttons.
 */
using BrireRel;
using UnityEngine;

public class JXDGSaleItemView : JXDGSaleUIViewBase
{
    [CustomLabel("战场币购买双倍节点")]
    [SerializeField]
    GameObject JXDGZhangChangBiShuangBei;

    public void ShowZhangChangBiShuangBei(bool show)
    {
        JXDGZhangChangBiShuangBei.SetActiveEx(show);
    }
}
