/*
 * Extends the lucky slot with a chosen highlight, and pairs GobjBaiFenBi instead of the label with
 * the got marker.
 */
using UnityEngine;
using BrireRel;

public class HolidayBossLuckyHairItemUIView : HolidayBossLuckyGiftItem
{

    #region System Inspector Variables
    [SerializeField]
    private GameObject gobjOnChoose;
    [SerializeField]
    private GameObject GobjBaiFenBi;
    #endregion

    #region Public Functions

    public void ShowIsChoose(bool show)
    {
        gobjOnChoose.SetActiveEx(show);
    }

    /// <summary>
    /// This override leaves LabLuckyGaiLv untouched, so the label keeps its current visibility.
    /// </summary>
    public override void SetLuckyIsGot(bool isGot)
    {
        GobjLuckyGot.SetActiveEx(isGot);
        GobjBaiFenBi.SetActiveEx(!isGot);
    }

    #endregion

}
