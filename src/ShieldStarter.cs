/*
 * A pickup that reacts when the object named PlayerNoumenon enters its trigger. It plays a sound,
 * turns on the shared shield and shows the pickup effect at the player's fifth child. Outside
 * guide mode, it also passes FaLaoHuHang.JiaFaLao(1) to AddGetBattleTool, then hides itself.
 */
using UnityEngine;

public class ShieldStarter : MonoBehaviour
{

    RenWuJianTingManager mRenWuJianTingManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); } }    

    AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            mAudioService.PlaytAudio("SFX_IngameTool_Get");
            Player player = Player.sharedPlayer();
            ToolManager.sharedToolManager.jinxShield.OnShield(0);
            player.particleActiveManager.PickUpTool(player.transform.GetChild(4).transform);

            if (!Player.sharedPlayer().isGuide)
            {
                mRenWuJianTingManager.AddGetBattleTool(FaLaoHuHang.JiaFaLao(1));
            }           
            // Hiding the pickup stops it from firing again.
            gameObject.SetActive(false);
        }

    }
}
