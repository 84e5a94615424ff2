/*
 * Ten-slot map manager. Each round starts with StartOnceTenGuaJi, whose state goes to both the map
 * and the fever collider. Collider hits forward the slot index, and each finished animation starts
 * the next round.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuTenDiTuManager : WuSuoPuDiTuManager<WuSuoPuTenDiTu>
{
    [SerializeField]
    private WSPCoinFeverCollider CoinCollider;
    private List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> tempCoinState;

    public override void InitDiTuManager()
    {
        base.InitDiTuManager();
        CoinCollider.InitCoinCollider(OnGeyCoin);
    }

    void OnGeyCoin(int index)
    {
        MapPoint2.OnGeyCoin(index);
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
        GuaJi();
    }

    void GuaJi()
    {
        // The map and the collider both receive the same list instance, so they work from one
        // round's state.
        tempCoinState = dataManager.StartOnceTenGuaJi();
        MapPoint2.SetCoinState(tempCoinState);
        CoinCollider.SetCoinState(tempCoinState);
    }

}
