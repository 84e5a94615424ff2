/*
 * Single-round map manager. Each round starts with StartOnceGuaJi, whose coin state goes to both
 * the map and the coin collider. Collider hits forward the slot index to the map, and each
 * finished animation starts the next round.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuNormalDiTuManager : WuSuoPuDiTuManager<WuSuoPuDiTu>
{
    [SerializeField]
    private WSPCoinCollider CoinCollider;

    private Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> tempCoinState;

    public override void InitDiTuManager()
    {
        base.InitDiTuManager();
        // The first argument 0 is passed to the collider together with the hit handler.
        CoinCollider.InitCoinCollider(0, OnGeyCoin);
    }

    public override void ActiveDiTu()
    {
        GuaJi();
        base.ActiveDiTu();
    }

    protected override void OnShiQuCoin()
    {
       
    }

    protected override void OnFinishDongHua()
    {
        // A new round begins as soon as the previous animation finishes.
        GuaJi();
    }

    void OnGeyCoin(int index)
    {
        MapPoint2.OnGeyCoin(index);
    }

    void GuaJi()
    {
        // The same dictionary instance is given to the map and the collider, so both share one
        // round's state.
        tempCoinState = dataManager.StartOnceGuaJi();
        MapPoint2.SetCoinState(tempCoinState);
        CoinCollider.SetCoinState(tempCoinState);
    }

    public void RigisterGuideEvent()
    {
    }
}
