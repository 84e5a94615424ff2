/*
 * Reward item view with a single label for a description string.
 */
using BrireRel;
using UnityEngine;
public class HolidayBossServiceRewardItemUIView : HolidayBossRewardItem
{
    [SerializeField] private UILabel LabRewardDEC;

    public void SetRewardDescrib(string Dec)
    {
        LabRewardDEC.SetTextEx(Dec);
    }
}
