/*
 * Shows four player-versus-boss attribute comparisons, each handed to its own item view model with
 * both values. It also shows one of two tips, chosen by whether the boss is normal.
 */
using UnityEngine;
using BrireRel;

public class JXDGShuXingUiView : ViewBase
{
    [SerializeField]
    private GameObject NorMalTips;

    [SerializeField]
    private GameObject DoneTips;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel AtkToBlood;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel PoJiaToHuJia;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel MZToSB;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel XYToXY;

    public void AtkToBloodDuiBi(int _myValue, int _bossValue)
    {
        // Each comparison passes the player's value first and the boss's value second.
        AtkToBlood.SetShuXing(_myValue, _bossValue);
    }

    public void PoJiaToHuJiaDuiBi(int _myValue, int _bossValue)
    {
        PoJiaToHuJia.SetShuXing(_myValue, _bossValue);
    }

    public void MZToSBDuiBi(int _myValue, int _bossValue)
    {
        MZToSB.SetShuXing(_myValue, _bossValue);
    }

    public void XYToXYDuiBi(int _myValue, int _bossValue)
    {
        XYToXY.SetShuXing(_myValue, _bossValue);
    }

    public void SetTipsShow(bool isNomarlBoss)
    {
        NorMalTips.SetActive(isNomarlBoss);
        // NorMalTips shows for a normal boss and DoneTips otherwise, never both.
        DoneTips.SetActive(!isNomarlBoss);
    }

}
