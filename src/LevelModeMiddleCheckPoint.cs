/*
 * Level-mode checkpoint trigger. When the player body enters, it counts a small level, marks the
 * player as inside a checkpoint and plays a numbered checkpoint voice line; on exit it clears that
 * flag. A monster's side-wall trigger entering instead kills monsters in the listed states and
 * sets kill state -1 for SCARERUN or RUN.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelModeMiddleCheckPoint : MonoBehaviour
{

    private Player curPlay { get { return Player.sharedPlayer(); } }

    private InGameDataManager ingamedatamanager
    {
        get
        {
            return curPlay.ingamedatamanager;
        }
    }
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The player is recognised only by the exact GameObject name "PlayerNoumenon".
        if ("PlayerNoumenon" == other.gameObject.name)
        {
            ingamedatamanager.AddSmallLevelNumb();
            curPlay.SetIsInCheckPoint(true);
            // The list is cleared and refilled with only the new index, so only the previous pick
            // is passed into the next call along with the 20 and 1 arguments.
            int voiceIndex = MathTool.GetBuChongFuNumber(ingamedatamanager.GetListYiJinRandoNumber(), 20, 1);
            mAudioService.PlayYuYin("c000_VO_Checkpoint" + voiceIndex);
            ingamedatamanager.ClearListYiJinRandoNumber();
            ingamedatamanager.AddListYiJinRandoNumber(voiceIndex);
            GetLvPrefanbName();

        }
        else if (other.gameObject.name == "sideWallTrriger")
        {
            // Assumes the Monster component sits two levels above the side-wall collider.
            Monster monster = other.transform.parent.parent.GetComponent<Monster>();
            if ((monster.mosterState == MonsterState.BEATTACKBACK || monster.mosterState == MonsterState.BEHITBACK ||
                monster.mosterState == MonsterState.RUN || monster.mosterState == MonsterState.RUNCALLUP ||
                monster.mosterState == MonsterState.HITGETUP || monster.mosterState == MonsterState.ATTACKGETUP
                || monster.mosterState == MonsterState.WARNING || monster.mosterState == MonsterState.IDEL ||
                monster.mosterState == MonsterState.TREADDIEBACK || monster.mosterState == MonsterState.ATTACKING ||
                monster.mosterState == MonsterState.SCAREBACK))
            {
                monster.MonsterDie();
            }
            // Reads the state after MonsterDie has run, so a RUN monster can go through both
            // branches.
            if (monster.mosterState == MonsterState.SCARERUN || monster.mosterState == MonsterState.RUN)
            {
                monster.SetMonsterKillState(-1);
            }
        }
    }

    /// <summary>
    /// Only the player body leaving resets the checkpoint flag; other colliders leaving are
    /// ignored.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if ("PlayerNoumenon" == other.gameObject.name)
        {
            curPlay.SetIsInCheckPoint(false);
        }
    }

    private IEnumerator WaitPlay()
    {
        // Waits one frame, then plays the checkpoint sound and restores the background music
        // volume to full.
        yield return null; mAudioService.PlaytAudio("SFX_GetCheckpoint");
        mAudioService.SetVolumeByName("BGM_Jinx", 1f);
    }

    private void GetLvPrefanbName()
    {
    }

    /// <summary>
    /// Waits 0.4 s, and another 0.1 s if the ObstacleManager on the road follower's second child
    /// reports more than one current prefab name.
    /// </summary>
    private IEnumerator DelayCreate()
    {
        yield return new WaitForSeconds(0.4f);
        if (curPlay.roadFollower.transform.GetChild(1).GetComponent<ObstacleManager>().GetCurrentLvPrefanbName().Count > 1)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
}
