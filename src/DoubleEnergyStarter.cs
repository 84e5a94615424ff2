/*
 * Pickup for the double energy tool. When the object named PlayerNoumenon enters the trigger, it
 * plays the tool sound, starts double energy with the default duration and a buff icon, shows the
 * pickup effect at the player's fifth child, hides itself and removes preload level "t005".
 */
using UnityEngine;

public class DoubleEnergyStarter : MonoBehaviour
{
    private RenWuJianTingManager mRenWuJianTingManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); }
    }

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    //当双倍物品与玩家发生碰撞

    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
            mAudioService.PlaytAudio("SFX_IngameTool_Get", 1, false);
            Player player = Player.sharedPlayer();
            // A time of 0 makes JinxDoubleEnergy use the tool service's duration.
            ToolManager.sharedToolManager.jinxDoubleEnergy.OnDoubleEnergy(0, true);
            player.particleActiveManager.PickUpTool(player.transform.GetChild(4).transform);
            gameObject.SetActive(false);
            // Outside the guide, the task tracker records one battle tool pickup, passed through
            // FaLaoHuHang.JiaFaLao.
            if (!Player.sharedPlayer().isGuide)
            {
                mRenWuJianTingManager.AddGetBattleTool(FaLaoHuHang.JiaFaLao(1));
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel("t005");
        }

        else
        {
        }
    }
}
