/*
 * Swaps paired background objects through two independent flags. One flag picks _gobjYuanBg or
 * _gobjSpeciaBg; the other picks _gobjSpeciaX1Bg or _gobjSpeciaX30Bg.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangShengChanBgView : ViewBase
{
    [SerializeField]
    private GameObject _gobjYuanBg;
    [SerializeField]
    private GameObject _gobjSpeciaBg;
    [SerializeField]
    private GameObject _gobjSpeciaX1Bg;

    [SerializeField]
    private GameObject _gobjSpeciaX30Bg;
    public void SetBgisRainBowMode(bool isRainBow)
    {
       _gobjYuanBg.SetActive(!isRainBow);
       _gobjSpeciaBg.SetActive(isRainBow);
    }

    public void SetBgIsTenMode(bool isTenMode)
    {
        // The two calls take opposite values, so each call leaves exactly one object of this pair
        // active.
        _gobjSpeciaX1Bg.SetActive(!isTenMode);
        _gobjSpeciaX30Bg.SetActive(isTenMode);
    }

}
