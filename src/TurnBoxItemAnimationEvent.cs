/*
 * Stores the box's sound name from the box view and plays it as a sound effect when SuperVO runs,
 * skipping empty names.
 */
using UnityEngine;

public class TurnBoxItemAnimationEvent : MonoBehaviour
{
    private string audioName="";
    public void SetAudioName(string audioName)
    {
        this.audioName = audioName;
    }
    private void SuperVO()
    {
        if (!string.IsNullOrEmpty(audioName))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao(audioName, 1f);
        }
    }
}
