/*
 * Extends HeiDongLimitCuXiaoItemUIView with an inspector-assigned red point object that callers
 * show or hide.
 */
using UnityEngine;

public class HeiDongMeiZhouFreeCuXiaoItemUIView : HeiDongLimitCuXiaoItemUIView
{
    [SerializeField]
    GameObject gobjRedPoint;

    public void ShowGobjRedPoint(bool show)
    {
        gobjRedPoint.SetActive(show);
    }
}
