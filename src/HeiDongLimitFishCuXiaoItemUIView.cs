/*
 * Limited-fish item view whose SetCanBuy shows either the buy button or the sold-out object, never
 * both.
 */
using BrireRel;
using UnityEngine;

public class HeiDongLimitFishCuXiaoItemUIView : HeiDongCuXiaoItemUIViewBase
{
    [SerializeField]
    GameObject gobjYiMaiChu;
    [SerializeField]
    GameObject gobjBuyBtn;

    public void SetCanBuy(bool canBuy)
    {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjYiMaiChu.SetActiveEx(!canBuy);
    }
}
