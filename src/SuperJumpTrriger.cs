/*
 * Trigger volume that launches a super jump for the player, or for two monster types, passing
 * through it. It uses the start Z and Y from SetInitialData plus the inspector height and length.
 * When the player enters, it plays the sound, resets several player states, switches the camera,
 * and restores time scale and road speed. It then calls ReadyForSuperJump before
 * WaitToReadyPosition. On exit it disarms the pending launch. Monsters are detected through their
 * side-wall trigger and sent to their own SuperJumpManagerNew.
 */
using UnityEngine;

public class SuperJumpTrriger : MonoBehaviour
{
    private float superJumpZposition;
    private float superJumpOriginHeigth;
    /// <summary>
    /// Inspector-editable defaults. OnTriggerEnter replaces them with 22 and 52 while newbie guide
    /// 0 has not occurred, and that change stays on this instance for later entries.
    /// </summary>
    public float superJumpHeight = 15;
    public float superJumpZLength = 60;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public void SetInitialData(float zPosition, float heigth)
    {
        superJumpZposition = zPosition;
        superJumpOriginHeigth = heigth;
    }

    void OnTriggerEnter(Collider other)
    {
        // The player is matched by object name. Entries during rebirth, or with blood below 1, are
        // ignored.
        if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().rebirthManager.isRebirthing &&
            Player.sharedPlayer().ingamedatamanager.getBlood() >= 1)
        {

            mAudioService.PlayYinXiao("SFX_Superjump");
            // 当前操作为超级跳 需要将点击缓存下来
            Player.sharedPlayer().PublicSetRecoverLastOperateIndex(-1);
            Player.sharedPlayer().AOTNiuBi = FaLaoHuHang.JiaFaLao(11);
            Player.sharedPlayer().readyTryClimb = -1;
            Player.sharedPlayer().basicMovement.StopClimb(true, true, true);
            //触发大招
            Player.sharedPlayer().ingamedatamanager.SuperJumpCamChange();

            // Restores normal time scale and the road follower's backed-up speed before the jump
            // is set up.
            Time.timeScale = 1;
            Player.sharedPlayer().basicMovement.roadFollower.speed = Player.sharedPlayer().basicMovement.roadFollower.speedBackup;


            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
            {
                superJumpHeight = 22;
                superJumpZLength = 52;
            }

            //被任意高度型超级大招整合后，必须触发一次xspeed 获取z坐标
            Player.sharedPlayer().ReadyForSuperJump();
            // The start Z and Y passed here are the ones recorded by SetInitialData, and both stay
            // 0 if ResetDatas never ran.
            Player.sharedPlayer().WaitToReadyPosition(superJumpZposition, superJumpHeight, superJumpZLength, superJumpOriginHeigth);
        }
        //对怪物进行超级跳
        if (other.gameObject.name == "sideWallTrriger")
        {
            // The Monster component sits two levels above the side-wall trigger's transform.
            var tTriggerParent = other.transform.parent.parent;
            var tMonster = tTriggerParent.GetComponent<Monster>();
            // Matches by runtime type name, so subclasses of these two types do not match.
            if (tMonster.GetType().ToString() == "ThiefMonster" ||
            tMonster.GetType().ToString() == "MagicMonster")
            {
                tMonster.superJumpManager.WaitToReadyPosition(superJumpZposition, superJumpHeight, superJumpZLength, superJumpOriginHeigth);
            }
        }


    }

    void OnTriggerExit(Collider other)
    {
        // Unlike entry, exit does not check blood.
        if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().rebirthManager.isRebirthing)
        {
            Player.sharedPlayer().SetReadyToJump(false);
        }

        //对怪物进行超级跳
        if (other.gameObject.name == "sideWallTrriger")
        {
            var tTriggerParent = other.transform.parent.parent;
            var tMonster = tTriggerParent.GetComponent<Monster>();
            if (tMonster.GetType().ToString() == "ThiefMonster" ||
            tMonster.GetType().ToString() == "MagicMonster")
            {
                // Clears the monster manager's armed flag so that Update will not launch. The
                // countdown coroutine keeps running.
                tMonster.superJumpManager.SetReadyToJump(false);
            }
        }
    }

}
