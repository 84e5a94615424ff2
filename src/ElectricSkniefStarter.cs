/*
 * Pickup for the electric knife. When the object named PlayerNoumenon enters the trigger, it plays
 * the tool sound, starts the knife with time 0 and the icon flag set, shows the pickup effect at
 * the player's fifth child and hides itself.
 */
using UnityEngine;

public class ElectricSkniefStarter : MonoBehaviour
{
    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    //当材料与玩家发生碰撞

    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
            mAudioService.PlaytAudio("SFX_IngameTool_Get", 1, false);
            Player player = Player.sharedPlayer();
            ToolManager.sharedToolManager.jinxElectricKnief.OnElectricKnife(0, true);
            player.particleActiveManager.PickUpTool(player.transform.GetChild(4).transform);
            gameObject.SetActive(false);
        }

        else
        {
        }
    }
}
