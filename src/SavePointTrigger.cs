/*
 * Save-point trigger. When the player body enters, it records the save point, reports the tollgate
 * to the task service and counts travel-pass progress outside the guide. Outside the tutorial
 * level it also plays a voice line picked from the difficulty. After a one-frame wait it plays the
 * checkpoint sound, and during special event time it hands out tools. A monster's side wall
 * entering is handled by the same state-based kill rule as MonsterDie.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SavePointTrigger : MonoBehaviour
{

    /// <summary>
    /// Optional; tools are handed out only when this is set and the special event is active.
    /// </summary>
    [SerializeField]
    CheckPointManager MyCheckpointManager;

    #region  properties
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    private InGameDataManager ingamedatamanager
    {
        get
        {
            return Player.sharedPlayer().ingamedatamanager;
        }
    }

    private GameStatisticsService m_GameStatistics
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    private GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return m_GameStatistics.GetStartGameMode();
        }
    }

    private RenWuJianTingManager mRenWuJianTingManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }
    #endregion
    void OnTriggerEnter(Collider other)
    {
        if ("PlayerNoumenon" == other.gameObject.name)
        {

            ScreenshotTool.SetCanAutoPopupShareWindow(false);
            // The guide flag is read from the SpecialRoadYRecorder on this object's parent, which
            // the code assumes exists.
            Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.EnterSavePoint(transform.parent.GetComponent<SpecialRoadYRecorder>().isGuideCheck);
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_HIGHEST_TOLLGATE, RoadSelector.GetCurrentTollgate());
            if (!Player.sharedPlayer().isGuide)
            {
                // Skipped while the player is in the guide, so guided runs add no travel-pass
                // progress.
                mRenWuJianTingManager.AddLeiJiTravelPassLevel(CurPlayMode, FaLaoHuHang.JiaFaLao(1));
            }
            // The voice line is skipped if either the last or the current level is the tutorial.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetLastLevel() != "lv_Tutorial_01" &&
                JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetCurrentLevel() != "lv_Tutorial_01")
            {
                // Difficulty 1 gives index 0 and difficulty 22 wraps back to 0, so indices cycle
                // through 0–20; C# remainder keeps the sign, so difficulty 0 gives -1.
                int voiceIndex = (ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow() - 1) % 21;
                mAudioService.PlayYuYin("c000_VO_Checkpoint" + voiceIndex);
                // Recorded in the same list that LevelModeMiddleCheckPoint reads and clears.
                ingamedatamanager.AddListYiJinRandoNumber(voiceIndex);
            }
            // The pause button is hidden only while the UI is visible.
            if (!ingamedatamanager.IsUIHide)
            {
                GameBattleManager.instance.HidePauseBth();
            }
            // Deferred by a frame so the sound and volume change happen after this physics
            // callback.
            StartCoroutine("WaitPlay");
            if (MyCheckpointManager != null && GameGate.sharedInstance.isSpecialEventTime())
            {
                MyCheckpointManager.GetTools();
            }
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
            if (monster.mosterState == MonsterState.SCARERUN || monster.mosterState == MonsterState.RUN)
            {
                monster.SetMonsterKillState(-1);
            }
        }

    }

    /// <summary>
    /// Plays the checkpoint sound and restores full music volume one frame after entry, then calls
    /// GetLvPrefanbName a frame later.
    /// </summary>
    private IEnumerator WaitPlay()
    {
        yield return null;
        mAudioService.PlaytAudio("SFX_GetCheckpoint");
        
        mAudioService.SetVolumeByName("BGM_Jinx", 1f);
        yield return null;
        GetLvPrefanbName();
    }

    void recover()
    {
        StartCoroutine("delayRecover");
    }

    private void GetLvPrefanbName()
    {
    }

    private IEnumerator DelayCreate()
    {
        yield return new WaitForSeconds(0.4f);
        // Waits an extra 0.1 s only when the obstacle manager reports more than one current prefab
        // name.
        if (Player.sharedPlayer().roadFollower.transform.GetChild(1).GetComponent<ObstacleManager>().GetCurrentLvPrefanbName().Count > 1)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 获取加减攻击力
    /// 1/3几率 不变
    /// 1/3几率 减1
    /// 1/3几率 减2
    /// </summary>
    /// <returns></returns>
    private int GetCanAddATACK()
    {
        // Random.Range with int arguments excludes the upper bound, so only 0, 1 or 2 occur, each
        // with probability 1/3.
        int int1 = Random.Range(0, 3);
        if (int1 == 0)
            return 0;
        else if (int1 == 1)
            return -1;
        else
            return -2;
    }

    /// <summary>
    /// 大关卡攻防
    /// </summary>
    private void ChangeATK()
    {
        // Applies the random 0, -1 or -2 from GetCanAddATACK to the player's attack.
        Player.sharedPlayer().ingamedatamanager.Addattack(GetCanAddATACK());
    }
}
