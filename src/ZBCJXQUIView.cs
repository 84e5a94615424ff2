/*
 * Holds serialized references for a star summary: a total-star label, five ZBXJUIController fields
 * and a list of CiTiaoInfoUIView entries. It has no methods.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ZBCJXQUIView : ViewBase
{
    [SerializeField]
    private UILabelModel_Int curTotalStar;

    [SerializeField]
    private ZBXJUIController HiarStarLevel;

    [SerializeField]
    private ZBXJUIController TopStarLevel;

    [SerializeField]
    private ZBXJUIController HandsStarLevel;

    [SerializeField]
    private ZBXJUIController BottomStarLevel;

    [SerializeField]
    private ZBXJUIController ShoseStarLevel;

    [SerializeField]
    private List<CiTiaoInfoUIView> ciTiaoInfoUIViews;

}
