/*
 * Carries what the popup shows, plus the callback that runs with the reward when confirm is
 * accepted.
 */
using UnityEngine;

public class UnlockPopupData
{
    public delegate void ComfirmButtonClicle(UnlockReward reward);
    public string unlockFunctionId;
    public int unlockLevel;
    public bool isReward;
    public bool isClicle;
    public ComfirmButtonClicle comfirmButtonClicle;
    public UnlockReward unlockReward;
}
