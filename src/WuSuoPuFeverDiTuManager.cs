/*
 * Wires the fever map's colliders to MapPoint2 and reloads their state. Each GuaJi call fetches a
 * fresh list from StartOnceFeverGuaJi and hands that same list to MapPoint2 and to the collider
 * set, so view slots and collider slots share indices. It runs on activation before the animation
 * restarts, and again in OnFinishDongHua.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuFeverDiTuManager : WuSuoPuDiTuManager<WuSuoPuFeverDiTu>
{
    [SerializeField]
    private WSPCoinFeverCollider CoinCollider;

    [SerializeField]
    private GameObject gobj10;

    private List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> tempCoinState;


    public override void InitDiTuManager()
    {
        base.InitDiTuManager();
        // Collider pickups go to MapPoint2, the only point wired to a pickup callback.
        CoinCollider.InitCoinCollider(OnGeyCoin);
    }

    private void OnGeyCoin (int index)
    {
        MapPoint2.OnGeyCoin(index);
    }

    public override void ActiveDiTu()
    {
        GuaJi();
        base.ActiveDiTu();
    }

    public void SetCurFeverMultiple(int feverMultiple)
    {
        MapPoint1.SetCurFeverMultiple(feverMultiple);
        MapPoint2.SetCurFeverMultiple(feverMultiple);
        MapPoint3.SetCurFeverMultiple(feverMultiple);
    }

    protected override void OnShiQuCoin()
    {
    }

    protected override void OnFinishDongHua()
    {
        GuaJi();
    }

    private void GuaJi()
    {
        tempCoinState = dataManager.StartOnceFeverGuaJi();
        MapPoint2.SetCoinState(tempCoinState);
        CoinCollider.SetCoinState(tempCoinState);
    }

    public void Set10State(bool isTen)
    {
        gobj10.SetActive(isTen);
    }
}
