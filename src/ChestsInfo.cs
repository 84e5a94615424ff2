/*
 * Plain data record for one chest: its name, model paths, local transform, reward way, open sound
 * and animator state.
 */
using UnityEngine;

public class ChestsInfo 
{
    public string ChestName;
    public string ChestModelPath;
    public string InGameChestModelPath;
    public Vector3 LocalPos;
    public Vector3 LocalEA;
    public Vector3 LocalScale;
    public GetRewardWay Way;
    public string OpenAudioName;
    public string ChestAnimatorStatusName;
}
