/*
 * Page listing the score multipliers for weapon, character level and equipment, read from the game
 * statistics service. It refreshes its labels on both Call4Init and Call4Show. On Call4Hide it
 * runs the optional close callback, calls the base hide and deactivates its GameObject.
 */
using UnityEngine;
using BrireRel;
using System;

public class JinxMutipleDetailPageControl: ViewBase
{
    [SerializeField]UILabel labWeaponMutiple;
    [SerializeField]UILabel labGirlLevelMutiple;
    [SerializeField]UILabel labEquipmentMutiple;

    private Action CloseWindowsCall = null;
    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    public sealed override void Call4Init()
    {
        base.Call4Init();

        RefreshMutipleDetail();
    }

    public sealed override void Call4Show()
    {
        base.Call4Show();

        RefreshMutipleDetail();
    }

    /// <summary>
    /// Each multiplier is scaled by 100, rounded and prefixed with "+"; for example, 0.25 becomes
    /// "+25".
    /// </summary>
    private void RefreshMutipleDetail()
    {
        GameStatisticsService gameStatisticServices = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        labGirlLevelMutiple.text = "+"+(Mathf.Round(gameStatisticServices.GetCharacterBasicScoreMultiplier() * 100)).ToString();
        labWeaponMutiple.text = "+" + (Mathf.Round(gameStatisticServices.GetWeaponBasicScoreMultiplier() * 100)).ToString();
        labEquipmentMutiple.text = "+" + (Mathf.Round(gameStatisticServices.GetEquipmentBasicScoreMultiplier() * 100)).ToString();
    }

    public void SetCloseCallBack(Action _CloseWindowsCall)
    {
        CloseWindowsCall = _CloseWindowsCall;
    }

    /// <summary>
    /// The callback runs before base.Call4Hide and is kept afterwards, so it fires on every hide.
    /// </summary>
    public sealed override void Call4Hide()
    {
        if( CloseWindowsCall != null )
        {
            CloseWindowsCall();
        }
        base.Call4Hide();
        this.gameObject.SetActive(false);
    }
}
