/*
 * Tracks a run's pickups, difficulty level and record state from one save point to the next, and
 * pays the collected loot into the player's stores when the run ends. Each Gain method adds a
 * pickup to either the fever totals or the normal totals, depending on PlayerScrip.isFever. It
 * first copies the previous total into a matching "last" record, and most normal gains are also
 * mirrored into finalTrophyData. RealSaveFinalTrophy later reads finalTrophyData, applies
 * character buffs and reward multipliers, and credits the currency and shop services.
 * EnterSavePoint drives each checkpoint: it counts full-health clears, raises difficultLevel
 * through LiftDifficultLevel and saves user data. Several integer counters are stored beside a
 * hash string and throw on read when the two disagree, so they must only be written through their
 * property setters.
 */
using System;
using UnityEngine;
using BrireRel;
using UnityEngine.Animations;
using Core.Kernel.Cipher;

/// <summary>
/// Lives as a MonoBehaviour so that Unity's Start can reset the per-run counters when the component
/// starts.
/// </summary>
public class TemporarySavePointDataManager : MonoBehaviour
{

    /// <summary>
    /// Static, so its value is shared by every instance; Start sets it back to 0, and nothing else
    /// in this class reads or writes it.
    /// </summary>
    public static int FeverYinDaoBuShu = 0;
    /// <summary>
    /// lastTrophyData holds each normal counter as it was just before its latest gain, and
    /// currentTrophyData holds the running normal totals. The two fever records do the same for
    /// pickups made while PlayerScrip.isFever is true. finalTrophyData is what RealSaveFinalTrophy
    /// pays out. Counter fields hold the form produced by JiaFaLao and are read back with
    /// JieFaLaoZheng.
    /// </summary>
    TrophyData lastTrophyData = new TrophyData();
    TrophyData currentTrophyData = new TrophyData();
    TrophyData finalTrophyData = new TrophyData();
    TrophyData lastFeverTrophyData = new TrophyData();
    TrophyData currentFeverTrophyData = new TrophyData();
    /// <summary>
    /// Each _md5_ string holds MD5Ex.encrypt of its backing field as last written through the
    /// property setter; the getter recomputes that value and throws when it differs.
    /// </summary>
    private string _md5_lastGainTrophyTreasurechestLevel = "";
    /// <summary>
    /// Starts at 1; only LiftDifficultLevel changes it, adding one per call that is not a guide
    /// checkpoint.
    /// </summary>
    int difficultLevel = 1;
    private string _md5_TaskFinalCoin = "";
    /// <summary>
    /// A -1 sentinel; the maxLevel getter turns any value below 1 into 1 before returning it.
    /// </summary>
    private int _maxLevel = -1;
    private string _md5_TaskTrophyCoin = "";
    private string _md5_FromMonsterTrophyCoin = "";
    private string _md5_FromFeverMonsterCoin = "";
    private string _md5_FromFeverMonsterYRCoin = "";
    private string _md5_FromPassCheckPointCoin = "";
    private string _md5_FromPassCheckPointYRCoin = "";
    private string _md5_FromMonsterTrophyDiamond = "";
    private string _md5_FromTaskTrophyDiamond = "";
    private string _md5_FromPassCheckPointHuoWen = "";
    private string _md5_CompleteLevelFullBloodTimes = "";
    private int _KillHugeMonstercount = 0;
    /// <summary>
    /// Captured once in Start from isEndDoubleReward; DoubleReward turns it into a multiplier of 1
    /// when true and 2 when false.
    /// </summary>
    public bool TempISDoubelReward = false;

    private string _lastGainTrophyTreasurechestLevel;
    /// <summary>
    /// Latch for NeedShowTrophyCollectPage so that it returns true at most once until
    /// ResetCheckedHasTrophy clears it.
    /// </summary>
    private bool checkedHasTrophy = false ;//是否检查过trophy  
    /// <summary>
    /// Read from the statistics service on every access rather than cached, so a mode change is
    /// seen by the next call.
    /// </summary>
    GAMEPLAYMODE CurPlayMode => m_GameStatistics.GetStartGameMode();
    GameBattleMode CurBattleModel => m_GameStatistics.GetBattleModel();
    /// <summary>
    /// Gates the activity coin and chest payout, the buff cleanup at save points, and the
    /// level-task prompt.
    /// </summary>
    private bool isChunJieMode => CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST;
    private RenWuJianTingManager mRenWuJianTingManager => JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
    string lastGainTrophyTreasurechestLevel {
        get
        {
            // A mismatch means the backing field no longer matches the hash written by the setter,
            // so the read fails with an exception instead of returning the value.
            if (!_md5_lastGainTrophyTreasurechestLevel.Equals(MD5Ex.encrypt(_lastGainTrophyTreasurechestLevel)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _lastGainTrophyTreasurechestLevel;   
        }
        set
        {
            // The field is written first so the hash is always computed from the new value;
            // writing the field any other way leaves the pair out of step and breaks the next
            // read.
            _lastGainTrophyTreasurechestLevel = value;
            _md5_lastGainTrophyTreasurechestLevel = MD5Ex.encrypt(_lastGainTrophyTreasurechestLevel);
        }
    }
    private Player PlayerScrip { 
        get
        {
            return Player.sharedPlayer();
        }
    }
    private JinxEventService m_JinxEventService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
    private GameStatisticsService m_GameStatistics => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    private LevelManager m_LevelManager => JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager();
    /// <summary>
    /// Guarded total that EnterSavePoint raises by TaskTrophyCoin at every save point.
    /// </summary>
    public int TaskFinalCoin {
        get {
            if (!_md5_TaskFinalCoin.Equals(MD5Ex.encrypt(_TaskFinalCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _TaskFinalCoin;
        }
        set
        {
            _TaskFinalCoin = value;
            _md5_TaskFinalCoin = MD5Ex.encrypt(_TaskFinalCoin);
        }
    }
    private int _TaskFinalCoin;
    /// <summary>
    /// Guarded value that GainTaskTrophyCoin replaces rather than adds to; nothing in this class
    /// resets it after Start.
    /// </summary>
    public int TaskTrophyCoin {
        get {
            if (!_md5_TaskTrophyCoin.Equals(MD5Ex.encrypt(_TaskTrophyCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _TaskTrophyCoin;
        }
        set
        {
            _TaskTrophyCoin = value;
            _md5_TaskTrophyCoin = MD5Ex.encrypt(_TaskTrophyCoin);
        }
    }    private int _TaskTrophyCoin;
    /// <summary>
    /// This and the following From counters are per-source totals; UpdataFinalTrophyToFlurry
    /// reports each one multiplied by the reward multiplier and zeroes them when asked.
    /// </summary>
    public int FromMonsterTrophyCoin { 
        get
        {
            if (!_md5_FromMonsterTrophyCoin.Equals(MD5Ex.encrypt(_FromMonsterTrophyCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromMonsterTrophyCoin;
        }
        set
        { 
            _FromMonsterTrophyCoin = value;
            _md5_FromMonsterTrophyCoin = MD5Ex.encrypt(_FromMonsterTrophyCoin);
        }
    }
    private int _FromMonsterTrophyCoin;
    public int FromFeverMonsterCoin {
        get {
            if (!_md5_FromFeverMonsterCoin.Equals(MD5Ex.encrypt(_FromFeverMonsterCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromFeverMonsterCoin;
        }
        set
        {
            _FromFeverMonsterCoin = value;
            _md5_FromFeverMonsterCoin = MD5Ex.encrypt(_FromFeverMonsterCoin);
        }
    }
    private int _FromFeverMonsterCoin;
    public int FromFeverMonsterYRCoin { 
        get
        {
            if (!_md5_FromFeverMonsterYRCoin.Equals(MD5Ex.encrypt(_FromFeverMonsterYRCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromFeverMonsterYRCoin;
        }
        set
        {
            _FromFeverMonsterYRCoin = value;
            _md5_FromFeverMonsterYRCoin = MD5Ex.encrypt(_FromFeverMonsterYRCoin);
        }
    }
    private int _FromFeverMonsterYRCoin;
    public int FromPassCheckPointCoin {
        get {
            if (!_md5_FromPassCheckPointCoin.Equals(MD5Ex.encrypt(_FromPassCheckPointCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromPassCheckPointCoin;
        }
        set
        {
            _FromPassCheckPointCoin = value;
            _md5_FromPassCheckPointCoin = MD5Ex.encrypt(_FromPassCheckPointCoin);
        }
    }
    private int _FromPassCheckPointCoin;
    public int FromPassCheckPointYRCoin { 
        get
        {
            if (!_md5_FromPassCheckPointYRCoin.Equals(MD5Ex.encrypt(_FromPassCheckPointYRCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromPassCheckPointYRCoin;
        }
        set
        {
            _FromPassCheckPointYRCoin = value;
            _md5_FromPassCheckPointYRCoin = MD5Ex.encrypt(_FromPassCheckPointYRCoin);
        }
    }
    private int _FromPassCheckPointYRCoin;
    public int FromMonsterTrophyDiamond { 
        get
        {
            if (!_md5_FromMonsterTrophyDiamond.Equals(MD5Ex.encrypt(_FromMonsterTrophyDiamond)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromMonsterTrophyDiamond;
        }
        set
        {
            _FromMonsterTrophyDiamond = value;
            _md5_FromMonsterTrophyDiamond = MD5Ex.encrypt(_FromMonsterTrophyDiamond);
        }
    }
    private int _FromMonsterTrophyDiamond;
    public int FromTaskTrophyDiamond { 
        get
        {
            if (!_md5_FromTaskTrophyDiamond.Equals(MD5Ex.encrypt(_FromTaskTrophyDiamond)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _FromTaskTrophyDiamond;
        }
        set
        {
            _FromTaskTrophyDiamond = value;
            _md5_FromTaskTrophyDiamond = MD5Ex.encrypt(_FromTaskTrophyDiamond);
        }
    }
    private int _FromTaskTrophyDiamond;
    /// <summary>
    /// Unlike most of the From counters, this one is neither reported nor cleared by
    /// UpdataFinalTrophyToFlurry; only Start zeroes it.
    /// </summary>
    public int FromPassCheckPointHuoWen {
        get {
            if (!_md5_FromPassCheckPointHuoWen.Equals(MD5Ex.encrypt(_FromPassCheckPointHuoWen)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _FromPassCheckPointHuoWen;
        }
        set {
            _FromPassCheckPointHuoWen = value;
            _md5_FromPassCheckPointHuoWen = MD5Ex.encrypt(_FromPassCheckPointHuoWen);
        }
    }
    private int _FromPassCheckPointHuoWen;
    /// <summary>
    /// Only the setters fill the hash fields, so this assignment pass has to run before any guarded
    /// getter is read, or the first read throws.
    /// </summary>
    void Start()
    {
        lastGainTrophyTreasurechestLevel = "";
        
        TaskFinalCoin = 0;
        TaskTrophyCoin = 0;
        
        FromMonsterTrophyCoin = 0;
        FromPassCheckPointCoin = 0;
        FromPassCheckPointYRCoin = 0;
        FromPassCheckPointHuoWen = 0;

        FromFeverMonsterYRCoin = 0;
        FromFeverMonsterCoin = 0;

        FromMonsterTrophyDiamond = 0;
        FromTaskTrophyDiamond = 0;

        FeverYinDaoBuShu = 0;
        // A snapshot taken once per instance; later changes to isEndDoubleReward do not reach
        // DoubleReward.
        TempISDoubelReward = m_GameStatistics.isEndDoubleReward();

        HaveFeverGuideLevel = false;

        CompleteLevelFullBloodTimes = 0;
        // A run that starts on the fever level, or on a level whose name starts with the pre-level
        // prefix, gets one extra lift that is not counted. Displayed and recorded levels are then
        // one lower than difficultLevel.
        if (m_LevelManager.GetCurrentLevel() == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || m_LevelManager.GetCurrentLevel().StartsWith("lv_preLevel"))
        {
            HaveFeverGuideLevel = true;
        }
    }
    
    
    /// <summary>
    /// Writes the run's maxLevel as the stored best for the current mode's key, but only when it
    /// beats that best, and returns maxLevel in either case.
    /// </summary>
    int SaveMaxLevel()
    {
        string CurModeType = GameMode(CurPlayMode);
        int curMaxTravel = m_GameStatistics.GetMaxTravel(CurModeType);
        // Example: maxLevel 7 and a stored 5 write 7 (in JiaFaLao form) and run the difficulty
        // hint check; a stored 9 writes nothing. Both cases return 7.
        if (maxLevel > curMaxTravel)
        { 
            m_GameStatistics.SetMaxTravel(maxLevel.JiaFaLao(), CurModeType);
            // The easy mode only updates its record and never sets the monster hint flags.
            if (CurPlayMode != GAMEPLAYMODE.EASYTTRAVEL)
            {
                CheckNeedAddDiffcult(maxLevel);
            }
        }

        return maxLevel;
    }

    /// <summary>
    /// Maps a play mode to the key under which its best travel is stored. The easy and hell modes
    /// keep their own keys, every other listed mode shares "NORMALTRAVEL", and a mode not listed
    /// gets an empty key.
    /// </summary>
    string GameMode(GAMEPLAYMODE mode)
    { 
        string Mode="";
        switch (mode)
        {
            case GAMEPLAYMODE.EASYTTRAVEL:
                Mode = "EASYTTRAVEL";
                break;
            case GAMEPLAYMODE.TRAVEL:
                Mode= "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                Mode = "HELLTTRAVEL";
                break;
            case GAMEPLAYMODE.LIGHT:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.DARK:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.JINXEVENT:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.CHUNJIE:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.RouGe:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.CHUNJIE_LAST:
                Mode = "NORMALTRAVEL";
                break;
            case GAMEPLAYMODE.JINBI_EVENT:
                Mode = "NORMALTRAVEL";
                break;
        }
        return Mode;
    }

    /// <summary>
    /// Compares the new best level with GetOwnMaxLevelZuoLuoMeiLi; a gap of 3 or more sets one of
    /// two flags. Levels of 6 and up set the hell-mode flag, lower levels set the normal one.
    /// </summary>
    public void CheckNeedAddDiffcult(int NewMaxLevel)
    {
        if (NewMaxLevel >= 6)
        {
            int curZuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();
            // Example: NewMaxLevel 8 and a value of 4 give a gap of 4, so the hell-mode flag is
            // set; with a value of 6 the gap is 2 and nothing is set.
            if (NewMaxLevel - curZuoluoData >= 3)
            {
                m_GameStatistics.SetNeedShowHellModeYinMonster(true);
            }
        }
        else
        {
            // Same lookup and threshold as the branch above; only the flag that gets set differs.
            // Example: NewMaxLevel 5 and a value of 2 give a gap of 3, which sets the normal flag.
            int curZuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();
            if (NewMaxLevel - curZuoluoData >= 3)
            {
                m_GameStatistics.SetNeedShowYinMonster(true);
            }
        }
    }
   
    /// <summary>
    /// Stores EventmaxLevel as the event best only when it is higher; because of the getter's
    /// clamp, a run that never reached an event level compares as 1.
    /// </summary>
    public void saveEventMaxLevel()
    {
        int EventMaxLevel = EventmaxLevel;
        int curMaxTravel = m_GameStatistics.GetEventMaxTravel();
        if (EventMaxLevel > curMaxTravel)
        { m_GameStatistics.SetEventMaxTravel(EventMaxLevel); }
    }
    /// <summary>
    /// Copies the current NORMALTRAVEL best into the before-level slot when it has grown, so that
    /// slot only ever increases.
    /// </summary>
    public void saveBeforeMaxLevel()
    {
        int curNorMalTravel = m_GameStatistics.GetMaxTravel("NORMALTRAVEL");
        int BeforeMaxLevel = m_GameStatistics.GetBeforeNorMalMaxLevel();
        if (curNorMalTravel > BeforeMaxLevel)
        { m_GameStatistics.saveBeforeNorMalMaxLevel(curNorMalTravel); }
    }
    public int BeforeMaxLevel()
    {
        return m_GameStatistics.GetBeforeNorMalMaxLevel();
    }

    /// <summary>
    /// Read-only view of the flag that LiftDifficultLevel computes.
    /// </summary>
    public bool isCanShowNewRecord { 
        get
        {
            return _isCanShowNewRecord;
        }
    }
    private bool _isCanShowNewRecord;
    /// <summary>
    /// Any value below 1, including the initial -1, is rewritten to 1 on read, so callers never see
    /// zero or a negative level.
    /// </summary>
    int maxLevel
    {
        get
        {
            if (_maxLevel<1)
            {
                _maxLevel = 1;
            }
            return _maxLevel;
        }
        set { _maxLevel = value; }
    }

    /// <summary>
    /// Same clamp as maxLevel; it is only assigned while event mode is active.
    /// </summary>
    private int EventmaxLevel
    {
        get
        {
            if (_EventmaxLevel < 1)
            {
                _EventmaxLevel = 1;
            }
            return _EventmaxLevel;
        }
        set { _EventmaxLevel = value; }
    }
    private int _EventmaxLevel = -1;

    /// <summary>
    /// While this flag is set, DisplaySavePointUIEffect returns before endShowView, so a visible
    /// save point does not lift the difficulty.
    /// </summary>
    public void GoToResultPage()
    {
        isGoToResultPage = true;
    }

    public void NotGoToResultPage()
    {
        isGoToResultPage = false;
    }
    public bool isGoToResultPage;
    public int GetDifficultLevel()
    {
        return difficultLevel;
    }

    /// <summary>
    /// Subtracts the uncounted extra lift when the run started on a guide level. Example: after two
    /// lifts difficultLevel is 3, and this returns 2 for such a run and 3 otherwise.
    /// </summary>
    public int GetDifficultLevelForMonsterAndLevelShow()
    {
        if (HaveFeverGuideLevel)
        {
            return difficultLevel - 1;
        }
        else
        {
            return difficultLevel;
        }
    }

    /// <summary>
    /// Set in Start and never cleared in this class, so it holds for the whole life of the
    /// instance.
    /// </summary>
    bool HaveFeverGuideLevel;
    /// <summary>
    /// Guarded count of save points reached at full health, raised by one in EnterSavePoint.
    /// </summary>
    private int CompleteLevelFullBloodTimes
    {
        get
        {
            if (!_md5_CompleteLevelFullBloodTimes.Equals(MD5Ex.encrypt(_CompleteLevelFullBloodTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _CompleteLevelFullBloodTimes;
        }
        set
        {
            _CompleteLevelFullBloodTimes = value;
            _md5_CompleteLevelFullBloodTimes = MD5Ex.encrypt(_CompleteLevelFullBloodTimes);
        }
    }
    private int _CompleteLevelFullBloodTimes;
    public int GetCompleteLevelFullBloodTimes()
    {
        return CompleteLevelFullBloodTimes;
    }
    /// <summary>
    /// Checks guide index 0 on every access; maxLevel and the record flag only move once it has
    /// occurred.
    /// </summary>
    private bool isFinishedBattleGuid => m_INewbieGuideService.IsGuideOccured(0);
    private INewbieGuideService m_INewbieGuideService => JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
    /// <summary>
    /// Raises difficultLevel by one and, once the battle guide is done, derives maxLevel from it,
    /// pushes it to the task listener and the event best, and recomputes the new-record flag.
    /// </summary>
    public void LiftDifficultLevel()
    {
        // Marks a record as showable on the fever and pre-level levels; when the battle-guide
        // branch below runs, it overwrites this flag.
        if (m_LevelManager.GetCurrentLevel() == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || m_LevelManager.GetCurrentLevel().StartsWith("lv_preLevel"))
        {
            _isCanShowNewRecord = true;
        }

        // A guide-failure checkpoint leaves the level, records and ray travel untouched.
        if (!isGuideCheckPoint)
        {
            difficultLevel++;
            if (isFinishedBattleGuid) { 
                if (HaveFeverGuideLevel)
                {
                    // Example: if the run started on a guide level and difficultLevel has just
                    // become 4, maxLevel becomes 3.
                    maxLevel = difficultLevel - 1;
                }
                else { 
                    maxLevel = difficultLevel;
                }

                
                
                // During the newbie guide the task listener is not told of the new best travel.
                if (!Player.sharedPlayer().isGuide)
                {
                    mRenWuJianTingManager.RefreshMaxTravel(CurPlayMode, maxLevel.JiaFaLao());
                }

                if (m_JinxEventService.GetEventModeStatus())
                {
                    // The event best uses the raw difficultLevel, without the guide-level
                    // subtraction applied to maxLevel.
                    EventmaxLevel = difficultLevel;
                }
                // This compares against the stored best before SaveMaxLevel writes maxLevel there;
                // after that write the comparison would always be false.
                _isCanShowNewRecord = maxLevel > m_GameStatistics.GetMaxTravel(GameMode(CurPlayMode));
            }    
            
            // Runs for every non-guide checkpoint, even before the battle guide is finished.
            Player.sharedPlayer().rayCastManager.SetRayCurTravel(difficultLevel);
        }
    }

   /// <summary>
   /// Clears both fever records so that fever gains start again from zero.
   /// </summary>
   public void EnterFeverChangeUI()
    {
        ResetCurrentFeverLevelTrophyData();
    }
    /// <summary>
    /// 这个是在新的存档点中弹出的
    /// </summary>
    /// <param name="_IsGuideCheckPoint">是否为新手引导失败的存档点</param>
    public void EnterSavePoint(bool _IsGuideCheckPoint = false)
    {
       
        // Must be assigned before either path below reaches LiftDifficultLevel, which reads it to
        // decide whether to lift.
        isGuideCheckPoint = _IsGuideCheckPoint;
        // Equal current and maximum health counts as a full-health clear; the task listener is
        // skipped during the guide.
        if (Player.sharedPlayer().ingamedatamanager.getBlood() == Player.sharedPlayer().ingamedatamanager.GetMaxBlood())
        {
            CompleteLevelFullBloodTimes++;
            if (!Player.sharedPlayer().isGuide)
            {
                mRenWuJianTingManager.AddCompleteLevelFullBloodTimes(1.JiaFaLao());
            }
        }
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_ARRIVE_CHECK_POIONT, 1);
        // Adds the latest task coin value at every save point. Example: with TaskTrophyCoin at 50
        // and two save points, TaskFinalCoin reaches 100 unless GainTaskTrophyCoin changes it in
        // between.
        TaskFinalCoin += TaskTrophyCoin;
        // With the UI hidden the level is lifted directly; otherwise the lift happens inside
        // DisplaySavePointUIEffect, which skips it when isGoToResultPage is set.
        if (Player.sharedPlayer().ingamedatamanager.IsUIHide||JinxHideUI.ISHideUi)
        {
            LiftDifficultLevel();
        }
        else
        {
            DisplaySavePointUIEffect();
        }
        // Posted after the lift, so listeners see the new difficulty level.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_SceneBegin);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REST_MONSTER_BLOOD);
        //删除残留的怪物移动buff
        if (isChunJieMode)
        {
            BuffManager.ShareSingleTon.KilAllNexLevellNeedKilBuff();
        }

        // Closes the battleground timing and records the level name at this save point.
        m_GameStatistics.SetEndBattlegroundTiming();
        PlayerScrip.SetCurrectLevelName();

        // On the test path for a run that started on a guide level, the named preload level is
        // removed.
        if (JinxServiceFactory.SharedJinxServiceFactory().isTestLaterFever && HaveFeverGuideLevel)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel("s000");
        }

        // Runs last, so the saved user data includes the counters and level changes made above.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
    }

    /// <summary>
    /// Builds a new TrophyData with every field and each chest id copied over, so a caller that
    /// changes the returned list does not change the stored record; the other getters below follow
    /// the same pattern.
    /// </summary>
    public TrophyData GetLastTrophyData()
    {
        TrophyData data = new TrophyData();
        data.coinCount = lastTrophyData.coinCount;
        data.diamondCount = lastTrophyData.diamondCount;
        data.YuRenCount = lastTrophyData.YuRenCount;
        data.HushiChestCount = lastTrophyData.HushiChestCount;
        data.DuiHuanEventChestCount = lastTrophyData.DuiHuanEventChestCount;
        data.HuoWenBi = lastTrophyData.HuoWenBi;
        data.HuoDongCoin = lastTrophyData.HuoDongCoin;
        data.HuoDongCoin2 = lastTrophyData.HuoDongCoin2;
        data.HuoDongChestCount = lastTrophyData.HuoDongChestCount;
        for (int i = 0; i < lastTrophyData.trophyTreasureChest.Count; i++)
        {
            data.trophyTreasureChest.Add(lastTrophyData.trophyTreasureChest[i]);
        }
        return data;
    }
    /// <summary>
    /// Copy of the running normal totals, made the same way as GetLastTrophyData.
    /// </summary>
    public TrophyData GetCurrentTrophyData()
    {
        TrophyData data = new TrophyData();
        data.coinCount = currentTrophyData.coinCount;
        data.diamondCount = currentTrophyData.diamondCount;
        data.YuRenCount = currentTrophyData.YuRenCount;
        data.HushiChestCount = currentTrophyData.HushiChestCount;
        data.DuiHuanEventChestCount = currentTrophyData.DuiHuanEventChestCount;
        data.HuoWenBi = currentTrophyData.HuoWenBi;//in game value must not be changed
        data.HuoDongCoin = currentTrophyData.HuoDongCoin;//in game value must not be changed
        data.HuoDongCoin2 = currentTrophyData.HuoDongCoin2;//in game value must not be changed
        data.HuoDongChestCount = currentTrophyData.HuoDongChestCount;//in game value must not be changed
        for (int i = 0; i < currentTrophyData.trophyTreasureChest.Count; i++)
        {
            data.trophyTreasureChest.Add(currentTrophyData.trophyTreasureChest[i]);
        }
        return data;
    }

    /// <summary>
    /// Copy of the fever totals as they were before their latest gain.
    /// </summary>
    public TrophyData GetLastFeverTrophyData()
    {
        TrophyData data = new TrophyData();
        data.coinCount = lastFeverTrophyData.coinCount;
        data.diamondCount = lastFeverTrophyData.diamondCount;
        data.YuRenCount = lastFeverTrophyData.YuRenCount;
        data.HushiChestCount = lastFeverTrophyData.HushiChestCount;
        data.DuiHuanEventChestCount = lastFeverTrophyData.DuiHuanEventChestCount;
        data.HuoWenBi = lastFeverTrophyData.HuoWenBi;
        data.HuoDongCoin = lastFeverTrophyData.HuoDongCoin;
        data.HuoDongCoin2 = lastFeverTrophyData.HuoDongCoin2;
        data.HuoDongChestCount = lastFeverTrophyData.HuoDongChestCount;
        for (int i = 0; i < lastFeverTrophyData.trophyTreasureChest.Count; i++)
        {
            data.trophyTreasureChest.Add(lastFeverTrophyData.trophyTreasureChest[i]);
        }
        return data;
    }
    public TrophyData GetCurrentFeverTrophyData()
    {
        TrophyData data = new TrophyData();
        data.coinCount = currentFeverTrophyData.coinCount;
        data.diamondCount = currentFeverTrophyData.diamondCount;
        data.YuRenCount = currentFeverTrophyData.YuRenCount;
        data.HushiChestCount = currentFeverTrophyData.HushiChestCount;
        data.DuiHuanEventChestCount = currentFeverTrophyData.DuiHuanEventChestCount;
        data.HuoWenBi = currentFeverTrophyData.HuoWenBi;//in game value must not be changed
        data.HuoDongCoin = currentFeverTrophyData.HuoDongCoin;//in game value must not be changed
        data.HuoDongCoin2 = currentFeverTrophyData.HuoDongCoin2;//in game value must not be changed
        data.HuoDongChestCount = currentFeverTrophyData.HuoDongChestCount;//in game value must not be changed
        for (int i = 0; i < currentFeverTrophyData.trophyTreasureChest.Count; i++)
        {
            data.trophyTreasureChest.Add(currentFeverTrophyData.trophyTreasureChest[i]);
        }
        return data;
    }
    /// <summary>
    /// Copy of the record that RealSaveFinalTrophy pays out; it includes chests gained in fever,
    /// which reach finalTrophyData from both branches.
    /// </summary>
    public TrophyData GetFinalTrophyData()
    {
        TrophyData data = new TrophyData();
        data.coinCount = finalTrophyData.coinCount;
        data.diamondCount = finalTrophyData.diamondCount;
        data.YuRenCount = finalTrophyData.YuRenCount;
        data.HushiChestCount = finalTrophyData.HushiChestCount;
        data.DuiHuanEventChestCount = finalTrophyData.DuiHuanEventChestCount;
        data.HuoWenBi = finalTrophyData.HuoWenBi;
        data.HuoDongChestCount = finalTrophyData.HuoDongChestCount;
        data.HuoDongCoin = finalTrophyData.HuoDongCoin;
        data.HuoDongCoin2 = finalTrophyData.HuoDongCoin2;
        for (int i = 0; i < finalTrophyData.trophyTreasureChest.Count; i++)
        {
            data.trophyTreasureChest.Add(finalTrophyData.trophyTreasureChest[i]);
        }
        return data;

    }
    /// <summary>
    /// Replaces both normal records with new objects, which discards earlier gains and chest lists;
    /// finalTrophyData is untouched.
    /// </summary>
    public void ResetCurrentLevelTrophyData()
    {
        currentTrophyData = new TrophyData();
        lastTrophyData = new TrophyData();
    }

    public void ResetCurrentFeverLevelTrophyData()
    {
        currentFeverTrophyData = new TrophyData();
        lastFeverTrophyData = new TrophyData();
    }

    /// <summary>
    /// Only this reset clears what will be paid out, so calling it before RealSaveFinalTrophy drops
    /// the run's rewards.
    /// </summary>
    public void ResetFinalTrophyData()
    {
        finalTrophyData = new TrophyData();
    }

    /// <summary>
    /// Multiplier applied to coins and diamonds only: 1 when TempISDoubelReward is true, 2 when it
    /// is false.
    /// </summary>
    public int DoubleReward
    {
        get
        {
            if (TempISDoubelReward)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }

    /// <summary>
    /// Takes a plain integer multiplier, converts it with JiaFaLao for RealSaveFinalTrophy, and
    /// always clears the per-source counters afterwards.
    /// </summary>
    public void SaveFinalTrophy(int BeiShu = 1)
    {
        RealSaveFinalTrophy(BeiShu.JiaFaLao(), true);
    }

    /// <summary>
    /// For callers that already hold the multiplier in JiaFaLao form and want to choose whether the
    /// per-source counters are cleared.
    /// </summary>
    public void NewResultSaveFinalTrophy(string BeiShuJiaMi,bool NeedCleanData)
    {
        RealSaveFinalTrophy(BeiShuJiaMi,NeedCleanData);
    }

    /// <summary>
    /// Pays each non-zero total in finalTrophyData to its store and records it as a round reward
    /// under its goods id. It then reports per-source figures and clears the activity-coin cap.
    /// </summary>
    void RealSaveFinalTrophy(string BeiShuJiaMi,bool NeedCleanData)
    {


        string curUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Without a usable user id the method returns before anything is paid, so the per-source
        // counters and the activity-coin cap are also left as they are.
        if (string.IsNullOrEmpty(curUserId) || "-1".Equals(curUserId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        int BeiShu = BeiShuJiaMi.JieFaLaoZheng();
        RoleService mRoleService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

        // Example: 100 coins with a coin buff of 20 gives (int)(100 + 20) = 120. The cast happens
        // before the multipliers, so with DoubleReward 2 and multiplier 1 the result is 240.
        int CoinCount = finalTrophyData.coinCount.JieFaLaoZheng();
        if (CoinCount > 0)
        {
            float AddZhanChangCoinBuff = mRoleService.GetDefaultCharacter().AddZhanChangCoinBuff / 100f;
            int result = (int)(CoinCount + (CoinCount * AddZhanChangCoinBuff)) * DoubleReward * BeiShu;
            m_GameStatistics.AddCurrentRoundReward("q000", result);
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaJinB((result).JiaFaLao(), "TemporarySavePointDataManager", "SaveFinalTrophy");
        }

        int DiamondCount = finalTrophyData.diamondCount.JieFaLaoZheng();
        if (DiamondCount > 0)
        {
            float ZhanChangGemBuff = mRoleService.GetDefaultCharacter().AddZhanChangGemBuff / 100f;
            int ZhanChangGemBuff_CaiShen = 0;
            // The gem buff bonus has a floor of one diamond. Example: 3 diamonds at 10% gives
            // (int)0.3 = 0, raised to 1, then (3 + 1) × 2 × 1 = 8. With no buff the bonus stays 0.
            if (ZhanChangGemBuff > 0)
            {
                ZhanChangGemBuff_CaiShen = (int)(DiamondCount * ZhanChangGemBuff);
                if (ZhanChangGemBuff_CaiShen == 0)//防止数据太小取整=0 加一个保底的钻石
                {
                    ZhanChangGemBuff_CaiShen = 1;
                }
            }
            int result = (DiamondCount + ZhanChangGemBuff_CaiShen) * DoubleReward * BeiShu;
            m_GameStatistics.AddCurrentRoundReward("q001", result);
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng((result).JiaFaLao(), "TemporarySavePointDataManager", "SaveFinalTrophy", false);
        }
         
        int YuRenCount = finalTrophyData.YuRenCount.JieFaLaoZheng();
        if (YuRenCount > 0)
        {
            // Gets the reward multiplier but not DoubleReward, unlike coins and diamonds.
            int result = YuRenCount * BeiShu;
            m_GameStatistics.AddCurrentRoundReward("yurenbi", result);
            YuRenShopService.ShareSingleTon.AddYuRenCoinCount((result).JiaFaLao(), "TemporarySavePointDataManager", "SaveFinalTrophy");
        }

        int HushiChestCount = finalTrophyData.HushiChestCount.JieFaLaoZheng();
        if (HushiChestCount>0)
        {
            // Adds to both the current and the total nurse chest counts, then reports the chest
            // count.
            int result = HushiChestCount * BeiShu;
            m_GameStatistics.AddCurrentRoundReward("NC001", result);
            JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().AddNurseChestCount((result).JiaFaLao());
            JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().AddTotalNurseChestCount((result).JiaFaLao());
            FlurryStatisticsGame.HuShiChest_Get_Way_KillMonster(result);
        }

        int HuoDongCoin = finalTrophyData.HuoDongCoin.JieFaLaoZheng();
        // Activity coins are paid only in the festival modes. They get neither multiplier, and the
        // stored value is handed over in its JiaFaLao form. Battle modes not listed in the switch
        // pay nothing.
        if (HuoDongCoin > 0&&isChunJieMode)
        {
            switch (CurBattleModel)
            {
                case GameBattleMode.BaZi:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGoodsInfo().goodListID, HuoDongCoin);
                    PlayerScrip.ingamedatamanager.mDaBaInGameConfig.AddHuoDongCoin(finalTrophyData.HuoDongCoin, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.WenHaoXiangZi:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo().goodListID, HuoDongCoin);
                    PlayerScrip.ingamedatamanager.mWenHaoXiangZiInGameConfig.AddHuoDongCoin(finalTrophyData.HuoDongCoin, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.BuLang:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGoodsInfo().goodListID, HuoDongCoin);
                    PlayerScrip.ingamedatamanager.mBuLangInGameConfig.AddHuoDongCoin(finalTrophyData.HuoDongCoin, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.GoodBadBuLang:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo().goodListID, HuoDongCoin);
                    PlayerScrip.ingamedatamanager.mGoodBadBuLangInGameConfig.AddHuoDongCoin(finalTrophyData.HuoDongCoin, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.WuSuoPu:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGoodsInfo().goodListID, HuoDongCoin);
                    PlayerScrip.ingamedatamanager.mWuSuoPuInGameConfig.AddHuoDongCoin(finalTrophyData.HuoDongCoin, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
            }
        }

        // The second activity coin is paid only in BaZi battles and, unlike the first, is not
        // limited to the festival modes.
        if (finalTrophyData.HuoDongCoin2.JieFaLaoZheng() > 0 && CurBattleModel == GameBattleMode.BaZi)
        {
            m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mDaBaInGameConfig.GetHuoBi2GoodsInfo().goodListID, finalTrophyData.HuoDongCoin2.JieFaLaoZheng());
            PlayerScrip.ingamedatamanager.mDaBaInGameConfig.AddHuoDongCoin2(finalTrophyData.HuoDongCoin2, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
        }   
        
        int HuoDongChestCount = finalTrophyData.HuoDongChestCount.JieFaLaoZheng();
        // Same festival-mode and battle-mode rules as the activity coins, with no multiplier.
        if (HuoDongChestCount > 0 && isChunJieMode) 
        {
            
            switch (CurBattleModel)
            {
                case GameBattleMode.BaZi:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mDaBaInGameConfig.GetChestGoodsInfo().goodListID, HuoDongChestCount);
                    PlayerScrip.ingamedatamanager.mDaBaInGameConfig.AddHuoDongChest(finalTrophyData.HuoDongChestCount, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.WenHaoXiangZi:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetChestGoodsInfo().goodListID, HuoDongChestCount);
                    PlayerScrip.ingamedatamanager.mWenHaoXiangZiInGameConfig.AddHuoDongChest(finalTrophyData.HuoDongChestCount, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.BuLang:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mBuLangInGameConfig.GetChestGoodsInfo().goodListID, HuoDongChestCount);
                    PlayerScrip.ingamedatamanager.mBuLangInGameConfig.AddHuoDongChest(finalTrophyData.HuoDongChestCount, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.GoodBadBuLang:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mGoodBadBuLangInGameConfig.GetChestGoodsInfo().goodListID, HuoDongChestCount);
                    PlayerScrip.ingamedatamanager.mGoodBadBuLangInGameConfig.AddHuoDongChest(finalTrophyData.HuoDongChestCount, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
                case GameBattleMode.WuSuoPu:
                    m_GameStatistics.AddCurrentRoundReward(PlayerScrip.ingamedatamanager.mWuSuoPuInGameConfig.GetChestGoodsInfo().goodListID, HuoDongChestCount);
                    PlayerScrip.ingamedatamanager.mWuSuoPuInGameConfig.AddHuoDongChest(finalTrophyData.HuoDongChestCount, "TemporarySavePointDataManager", "RealSaveFinalTrophy");
                    break;
            }
        }

        // Receives the decoded multiplier; HuoWenBi and exchange-event chests are not paid by this
        // method.
        UpdataFinalTrophyToFlurry(BeiShu,NeedCleanData);
        // 清空活动币
        m_GameStatistics.SetCurBattleCanGetHuoDongCoinMax("");
    }

    /// <summary>
    /// Reports each per-source counter multiplied by beishu. Example: 40 monster coins with beishu
    /// 2 reports 80. When NeedCleanData is true the reported counters are zeroed so the next run
    /// starts fresh.
    /// </summary>
    public void UpdataFinalTrophyToFlurry(int beishu,bool NeedCleanData)
    {
        FlurryStatisticsGame.Diamond_Get_Way_KillMonster(FromMonsterTrophyDiamond*beishu);
        FlurryStatisticsGame.Coin_Get_Way_KillMonster(FromMonsterTrophyCoin*beishu);
        FlurryStatisticsGame.Diamond_Get_Way_TASK(FromTaskTrophyDiamond*beishu);
        FlurryStatisticsGame.Coin_Get_Way_KillFeverMonster(FromFeverMonsterCoin*beishu); 
        FlurryStatisticsGame.Coin_Get_Way_GamePassCheckPoint(FromPassCheckPointCoin*beishu); 
        FlurryStatisticsGame.YRCoin_Get_Way_KillFeverMonster(FromFeverMonsterYRCoin*beishu); 
        FlurryStatisticsGame.YRCoin_Get_Way_GamePassCheckPoint(FromPassCheckPointYRCoin*beishu);
        if (NeedCleanData)
        {
            FromFeverMonsterCoin = 0;
            FromMonsterTrophyDiamond = 0;
            FromMonsterTrophyCoin = 0;
            FromPassCheckPointCoin = 0;
            FromPassCheckPointYRCoin = 0;
            FromFeverMonsterYRCoin = 0;
            FromTaskTrophyDiamond = 0; 
        }
    }
    /// <summary>
    /// Set after the first save and never cleared in this class, so a second SaveInGameData call on
    /// the same instance does nothing, including not invoking its callback.
    /// </summary>
    private bool IsSavedInGameData;
    /// <summary>
    /// Saves the best level and the round's combo, perfect and kill totals, then hands them to
    /// onSave in that order; a null callback is skipped.
    /// </summary>
    public void SaveInGameData(Action<int, int, int, int> onSave)
    {
        if (IsSavedInGameData)
        { return; }
        int finalMaxLevel = SaveMaxLevel();
        SaveFinalComboPerfect(out int FinalCombo, out int FinalPerfect, out int FinalKill);
        if (onSave != null) { onSave(finalMaxLevel, FinalCombo, FinalPerfect, FinalKill); }
        IsSavedInGameData = true;
    }

    /// <summary>
    /// Reads the round totals from the in-game data manager and returns them through the out
    /// parameters; the lifetime statistics are only updated outside the guide, while the out values
    /// are filled either way.
    /// </summary>
    private void SaveFinalComboPerfect(out int FinalCombo,out int FinalPerfect,out int FinalKill) 
    {
        FinalCombo = PlayerScrip.ingamedatamanager.GetCurrentRoundTotalCombo();
        FinalPerfect = PlayerScrip.ingamedatamanager.GetCurrentRoundTotalPerfect();
        FinalKill = PlayerScrip.ingamedatamanager.GetCurrentRoundTotalKillMonster();
        int FinalTopCombo = PlayerScrip.ingamedatamanager.GetCurrentRoundTopCombo();
        if (!PlayerScrip.isGuide)
        { 
            m_GameStatistics.SaveTotalComboCount(FinalCombo);
            m_GameStatistics.SaveTotalPerfectCount(FinalPerfect);
            m_GameStatistics.SaveTopCombo(FinalTopCombo);
            m_GameStatistics.SaveTotalKillCount(FinalKill);
        }
    }

    // 获取金币
    public int GainCoin(int coinCount)
    {
        // Adds coins to the fever or normal totals and returns the amount actually added, which
        // can be cut in the coin event or be 0 once its daily cap is used up.
        bool have_over_max_coin = false;
        var totalCoin = currentTrophyData.coinCount.JieFaLaoZheng();
        var feverCoin = currentFeverTrophyData.coinCount.JieFaLaoZheng();
        if(CurPlayMode == GAMEPLAYMODE.JINBI_EVENT)
        {
            // Room left = the daily maximum minus today's earlier coins minus both totals from
            // this run. Example: 500 - 300 - 150 = 50, so a request for 80 is cut to 50 with the
            // cap flag set, and a request for 30 stays 30.
            var coinEventMaxReward = m_GameStatistics.GetDailyCoinBattleMaxGetCoinCount().JieFaLaoZheng()
                                       - m_GameStatistics.GetTodayCoinBattleGetCoinCount().JieFaLaoZheng();
            var coins = totalCoin + feverCoin;
            coinEventMaxReward -= coins;
            if(coinEventMaxReward <= 0)
            {
                return 0;
            }
            else if(coinEventMaxReward <= coinCount)
            { coinCount = coinEventMaxReward; have_over_max_coin = true; }
        }
        int result;
        if (PlayerScrip.isFever)
        {
            // Fever coins only go to the fever records; they reach finalTrophyData only when
            // GetFeverJiangli re-adds them after fever ends.
            lastFeverTrophyData.coinCount = currentFeverTrophyData.coinCount;
            feverCoin += coinCount;
            currentFeverTrophyData.coinCount = feverCoin.JiaFaLao();
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FEVER_GET_COIN, coinCount);
            result = feverCoin;
        }
        else{
            // The last record keeps the total from before this gain, still in its stored form.
            lastTrophyData.coinCount = currentTrophyData.coinCount;
            totalCoin += coinCount;
            currentTrophyData.coinCount = totalCoin.JiaFaLao();
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_GET_COIN, coinCount);
            // Only normal gains are mirrored into the payout record.
            finalTrophyData.coinCount = currentTrophyData.coinCount;
            result = totalCoin;
        }
        // The UI receives the running total of the branch that was used, not the amount added.
        GameBattleManager.instance.AddUIZhanLiPinCount(result, have_over_max_coin, ZhanLiPinType.Coin);
        return coinCount;
    }

    /// <summary>
    /// Same fever and normal split as GainCoin, without a cap; the task KPI is raised only for
    /// normal gains.
    /// </summary>
    public void GainHushiChest(int ChestCount)
    {

        int result;
        if (PlayerScrip.isFever)
        {
            var totalChest = currentFeverTrophyData.HushiChestCount.JieFaLaoZheng();
            lastFeverTrophyData.HushiChestCount = currentFeverTrophyData.HushiChestCount;
            totalChest += ChestCount;
            currentFeverTrophyData.HushiChestCount = totalChest.JiaFaLao();
            result = totalChest;
        }
        else
        {
            var totalChest = currentTrophyData.HushiChestCount.JieFaLaoZheng();
            lastTrophyData.HushiChestCount = currentTrophyData.HushiChestCount;
            totalChest += ChestCount;
            currentTrophyData.HushiChestCount = totalChest.JiaFaLao();
            finalTrophyData.HushiChestCount = currentTrophyData.HushiChestCount;
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_GET_HUSHI_CHEST, ChestCount);
            result = totalChest;
        }

        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.HuShiChest);
    }
    /// <summary>
    /// Same split with no KPI; this count is shown in the result page check but is not paid by
    /// RealSaveFinalTrophy.
    /// </summary>
    public void GainDuiHuanEventChest(int ChestCount)
    {

        int result;
        if (PlayerScrip.isFever)
        {
            var totalChest = currentFeverTrophyData.DuiHuanEventChestCount.JieFaLaoZheng();
            lastFeverTrophyData.DuiHuanEventChestCount = currentFeverTrophyData.DuiHuanEventChestCount;
            totalChest += ChestCount;
            currentFeverTrophyData.DuiHuanEventChestCount = totalChest.JiaFaLao();
            result = totalChest;
        }
        else
        {
            var totalChest = currentTrophyData.DuiHuanEventChestCount.JieFaLaoZheng();
            lastTrophyData.DuiHuanEventChestCount = currentTrophyData.DuiHuanEventChestCount;
            totalChest += ChestCount;
            currentTrophyData.DuiHuanEventChestCount = totalChest.JiaFaLao();
            finalTrophyData.DuiHuanEventChestCount = currentTrophyData.DuiHuanEventChestCount;
            result = totalChest;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.DuiHuanEventChest);
    }
    /// <summary>
    /// 获取宝箱
    /// </summary>
    public void GainHuoDongChest(int ChestCount)
    {
        // Same fever and normal split; normal totals are mirrored into the payout record, which
        // pays them only in the festival modes.
        int result;
        if (PlayerScrip.isFever)
        {
            var totalChest = currentFeverTrophyData.HuoDongChestCount.JieFaLaoZheng();
            lastFeverTrophyData.HuoDongChestCount = currentFeverTrophyData.HuoDongChestCount;
            totalChest += ChestCount;
            currentFeverTrophyData.HuoDongChestCount = FaLaoHuHang.JiaFaLao(totalChest);
            result = totalChest;
        }
        else
        {
            var totalChest = currentTrophyData.HuoDongChestCount.JieFaLaoZheng();
            lastTrophyData.HuoDongChestCount = currentTrophyData.HuoDongChestCount;
            totalChest += ChestCount;
            currentTrophyData.HuoDongChestCount = FaLaoHuHang.JiaFaLao(totalChest);
            finalTrophyData.HuoDongChestCount = currentTrophyData.HuoDongChestCount;
            result = totalChest;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.HuoDongChest);
    }
    /// <summary>
    /// Same split; the UI is updated under the activity-coin type.
    /// </summary>
    public void GainHuoWen(int HuoWenBi)
    {
        int result;
        if (PlayerScrip.isFever)
        {
            var totalHuoWenBi = currentFeverTrophyData.HuoWenBi.JieFaLaoZheng();
            lastFeverTrophyData.HuoWenBi = currentFeverTrophyData.HuoWenBi;
            totalHuoWenBi += HuoWenBi;
            currentFeverTrophyData.HuoWenBi = FaLaoHuHang.JiaFaLao(totalHuoWenBi);
            result = totalHuoWenBi;
        }
        else
        {
            var totalHuoWenBi = currentTrophyData.HuoWenBi.JieFaLaoZheng();
            lastTrophyData.HuoWenBi = currentTrophyData.HuoWenBi;
            totalHuoWenBi += HuoWenBi;
            currentTrophyData.HuoWenBi = FaLaoHuHang.JiaFaLao(totalHuoWenBi);
            finalTrophyData.HuoWenBi = currentTrophyData.HuoWenBi;
            result = totalHuoWenBi;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.HuoDongCoin);
    }

    /// <summary>
    /// 获取活动币
    /// </summary>
    public int GainHuoDongCoin(int PHuoDongCoin)
    {
        // Same cap logic as the coin event, but the limit comes from the battle's activity-coin
        // maximum, and an empty value means no cap. RealSaveFinalTrophy clears that maximum at the
        // end.
        bool have_over_max_coin = false;
        var totalCoin = currentTrophyData.HuoDongCoin.JieFaLaoZheng();
        var feverCoin = currentFeverTrophyData.HuoDongCoin.JieFaLaoZheng();

        // 有最大获取数量
        var curMaxCoin = m_GameStatistics.GetCurBattleCanGetHuoDongCoinMax();
        // Example: a maximum of 20 with 15 already collected across both totals leaves 5, so a
        // request for 8 adds 5 and sets the flag, and a request for 3 adds 3.
        if (!string.IsNullOrEmpty(curMaxCoin))
        {
            var maxCoin = curMaxCoin.JieFaLaoZheng();
            var coins = totalCoin + feverCoin;
            maxCoin -= coins;
            if (maxCoin <= 0)
            {
                return 0;
            }
            else if (maxCoin <= PHuoDongCoin)
            { PHuoDongCoin = maxCoin; have_over_max_coin = true; }
        }

        int result;
        if (PlayerScrip.isFever)
        {
            lastFeverTrophyData.HuoDongCoin = currentFeverTrophyData.HuoDongCoin;
            feverCoin += PHuoDongCoin;
            currentFeverTrophyData.HuoDongCoin = feverCoin.JiaFaLao();
            result = feverCoin;
        }
        else
        {
            lastTrophyData.HuoDongCoin = currentTrophyData.HuoDongCoin;
            totalCoin += PHuoDongCoin;
            currentTrophyData.HuoDongCoin = totalCoin.JiaFaLao();
            finalTrophyData.HuoDongCoin = currentTrophyData.HuoDongCoin;
            result = totalCoin;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, have_over_max_coin, ZhanLiPinType.HuoDongCoin);
        return PHuoDongCoin;
    }

    /// <summary>
    /// Same fever and normal split with no cap; it is paid only in BaZi battles.
    /// </summary>
    public void GainHuoDongCoin2(int PHuoDongCoin)
    {
        int result;
        if (PlayerScrip.isFever)
        {
            var totalCoin = currentFeverTrophyData.HuoDongCoin2.JieFaLaoZheng();
            lastFeverTrophyData.HuoDongCoin2 = currentFeverTrophyData.HuoDongCoin2;
            totalCoin += PHuoDongCoin;
            currentFeverTrophyData.HuoDongCoin2 = FaLaoHuHang.JiaFaLao(totalCoin);
            result = totalCoin;
        }
        else
        {
            var totalCoin = currentTrophyData.HuoDongCoin2.JieFaLaoZheng();
            lastTrophyData.HuoDongCoin2 = currentTrophyData.HuoDongCoin2;
            totalCoin += PHuoDongCoin;
            currentTrophyData.HuoDongCoin2 = FaLaoHuHang.JiaFaLao(totalCoin);
            finalTrophyData.HuoDongCoin2 = currentTrophyData.HuoDongCoin2;
            result = totalCoin;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.HuoDongCoin2);
    }

    /// <summary>
    /// Same split; the task KPI fires only for normal gains, and the payout multiplies by the
    /// reward multiplier alone.
    /// </summary>
    public void GainYuRenbi(int YuRenCount)
    {

        int result;
        if (PlayerScrip.isFever)
        {
            var totalKappa =currentFeverTrophyData.YuRenCount.JieFaLaoZheng();
            lastFeverTrophyData.YuRenCount = currentFeverTrophyData.YuRenCount;
            totalKappa += YuRenCount;
            currentFeverTrophyData.YuRenCount = totalKappa.JiaFaLao();
            result = totalKappa;
        }
        else{ 
            var totalKappa = currentTrophyData.YuRenCount.JieFaLaoZheng();
            lastTrophyData.YuRenCount = currentTrophyData.YuRenCount;
            totalKappa += YuRenCount;
            currentTrophyData.YuRenCount = totalKappa.JiaFaLao();
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_GET_YUREN, YuRenCount);

            finalTrophyData.YuRenCount = currentTrophyData.YuRenCount;
            result = totalKappa;
        }
        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.YuRenCoin);
    }

    public void GainDiamond(int diamondCount)
    {
        //不管什么模式都加
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_GET_DIAMOND, diamondCount);

        // Only the totals differ by mode here; normal gains are mirrored for payout, fever gains
        // wait for another pass.
        int result;
        if (PlayerScrip.isFever)
        {
            var totalDiamond = currentFeverTrophyData.diamondCount.JieFaLaoZheng();
            lastFeverTrophyData.diamondCount = currentFeverTrophyData.diamondCount;
            totalDiamond += diamondCount;
            currentFeverTrophyData.diamondCount = totalDiamond.JiaFaLao();
            result = totalDiamond;
        }
        else
        {
            var totalDiamond = currentTrophyData.diamondCount.JieFaLaoZheng();
            lastTrophyData.diamondCount = currentTrophyData.diamondCount;
            totalDiamond += diamondCount;
            currentTrophyData.diamondCount = totalDiamond.JiaFaLao();
            finalTrophyData.diamondCount = currentTrophyData.diamondCount;
            result = totalDiamond;
        }

        GameBattleManager.instance.AddUIZhanLiPinCount(result, false, ZhanLiPinType.Diamond);
    }

    /// <summary>
    /// Adds a chest id to the fever or normal list and always to the payout list. In each list
    /// pair, the last list receives the previous newest id before the new one is appended.
    /// </summary>
    public void GainTrophyTreasureChest(string chestId)
    {

        // The id's number is read after the first character; values above 107 are logged and
        // rejected. A non-numeric remainder makes Int32.Parse throw, and an empty id makes
        // Substring throw.
        if (Int32.Parse(chestId.Substring(1,chestId.Length -1)) > 107)
        {
            Debug.LogError("error trophyTreasureChest level");
            return;
        }
        if (PlayerScrip.isFever)
        {
            if (currentFeverTrophyData.trophyTreasureChest.Count > 0)
            {
                lastFeverTrophyData.trophyTreasureChest.Add(currentFeverTrophyData.trophyTreasureChest[currentFeverTrophyData.trophyTreasureChest.Count - 1]);
            }
            currentFeverTrophyData.trophyTreasureChest.Add(chestId);
        }
        else
        {
            // The guarded last-chest id is updated only for chests gained outside fever.
            lastGainTrophyTreasurechestLevel = chestId;
            if (currentTrophyData.trophyTreasureChest.Count > 0)
            {
                lastTrophyData.trophyTreasureChest.Add(currentTrophyData.trophyTreasureChest[currentTrophyData.trophyTreasureChest.Count - 1]);
            }
            currentTrophyData.trophyTreasureChest.Add(chestId);
        }
        finalTrophyData.trophyTreasureChest.Add(chestId);

        // The UI shows how many chests are waiting to be paid, counting both modes.
        GameBattleManager.instance.AddUIZhanLiPinCount(finalTrophyData.trophyTreasureChest.Count, false, ZhanLiPinType.FeverChest);
    }

    /// <summary>
    /// Reading this before any normal chest is gained relies on the value Start assigned through
    /// the setter.
    /// </summary>
    public string GetLastTrophyTreasureChestLevel() {
        return lastGainTrophyTreasurechestLevel;
    }

    /// <summary>
    /// The level's key is the number of fever entries plus one. Example: after two fever entries it
    /// uses key "3". Random.Range with integers excludes the upper bound, so any element of the
    /// list can be picked.
    /// </summary>
    public string GetChestIdByCurrentDifficultLevel()
    {
        int index = Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes()+1;
        var dataLevels = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLevelChestConfiguration()[index.ToString()];
        var randomIndex = UnityEngine.Random.Range(0, dataLevels.Count);
        return dataLevels[randomIndex];
    }

    /// <summary>
    /// Replaces the value; EnterSavePoint is what adds it into TaskFinalCoin.
    /// </summary>
    public void GainTaskTrophyCoin(int coinCount)
    {
        TaskTrophyCoin = coinCount;
    }

    /// <summary>
    /// Computed lazily with -1 as the not-yet-computed sentinel, and cached afterwards. Setting it
    /// to -1 forces a new lookup on the next read.
    /// </summary>
    public int jiaosegongji
    {
        get
        {
            if (_jiaosegongji == -1)
            {
                ZuoLuoData CurZuoLuoMeiLi = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
                int DefaultMeiLi = CurZuoLuoMeiLi.MeiLi.JieFaLaoZheng();
                if (m_JinxEventService.GetEventModeStatus())
                {
                    JinxEventInfo jinxEventInfo = m_JinxEventService.GetNewStartEventInfo();
                    // In event mode the default value is capped at the event's limit_atk. Example:
                    // 300 with a limit of 200 gives 200.
                    if (DefaultMeiLi > jinxEventInfo.limit_atk)
                    {
                        DefaultMeiLi = jinxEventInfo.limit_atk;
                    }
                }
                _jiaosegongji = DefaultMeiLi;

                bool isFinishedBattleGuid = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0);
                // Before guide 0 has occurred, the initial value replaces the result, and the
                // event cap does not apply to it.
                if (!isFinishedBattleGuid)
                {
                    _jiaosegongji = CurZuoLuoMeiLi.ChuShiMeiLi.JieFaLaoZheng();
                }
            }
            return _jiaosegongji;
        }
        set { _jiaosegongji = value; }
    }

    private int _jiaosegongji = -1;

    /// <summary>
    /// Clears the latch so the next NeedOpenTreasureChest call can return true again.
    /// </summary>
    public void ResetIsCheckedTreasureChest()
    {
        IsCheckedTreasureChest = false;
    }
    private bool IsCheckedTreasureChest;
    /// <summary>
    /// Returns true once when the payout list holds any chest, then false until
    /// ResetIsCheckedTreasureChest.
    /// </summary>
    public bool NeedOpenTreasureChest()
    {
        if (finalTrophyData.trophyTreasureChest.Count == 0 || IsCheckedTreasureChest)
        { return false; }
        IsCheckedTreasureChest = true;
        return true;
    }
    /// <summary>
    /// 检查是否有trophy
    /// </summary>
    public bool NewResuleHaveTrophy()
    {
        // True when any listed payout counter is non-zero; exchange-event chests and the chest
        // list are not part of this check.
        if (FaLaoHuHang.JieFaLaoZheng(finalTrophyData.coinCount) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.diamondCount) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.YuRenCount) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HushiChestCount) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoWenBi) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongCoin) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongCoin2) == 0
            && FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongChestCount) == 0
            )
        { return false; }
        return true;
    }

    public void ResetCheckedHasTrophy()
    {
        checkedHasTrophy = false;
    }

    /// <summary>
    /// 是否需要显示trophy奖励
    /// </summary>
    /// <returns></returns>
    public bool NeedShowTrophyCollectPage()
    {
        // Covers every counter plus the chest list, but only the first call that finds any reward
        // returns true, until ResetCheckedHasTrophy.
        if (FaLaoHuHang.JieFaLaoZheng(finalTrophyData.coinCount) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.diamondCount) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.YuRenCount) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HushiChestCount) != 0 
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.DuiHuanEventChestCount) != 0 
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoWenBi) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongCoin) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongCoin2) != 0
            || FaLaoHuHang.JieFaLaoZheng(finalTrophyData.HuoDongChestCount) != 0
            || finalTrophyData.trophyTreasureChest.Count != 0)
        {
            if (!checkedHasTrophy)
            {
                checkedHasTrophy = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves fever coins and YuRen into the payout path by re-adding them through GainCoin and
    /// GainYuRenbi. Both choose their branch from PlayerScrip.isFever at call time, so this only
    /// reaches finalTrophyData after fever has ended. The fever records are not cleared here.
    /// </summary>
    public void GetFeverJiangli()
    {
        var totalCoin = FaLaoHuHang.JieFaLaoZheng( currentFeverTrophyData.coinCount);
        var totalKappa = FaLaoHuHang.JieFaLaoZheng( currentFeverTrophyData.YuRenCount);
        if (totalCoin > 0)
        {
            // In the coin event, GainCoin counts the fever total against the cap again, so the
            // amount added can be cut or come back as 0.
            GainCoin(totalCoin);
        }
        if (totalKappa > 0)
        {
            GainYuRenbi(totalKappa);
        }
    }

    /// <summary>
    /// Set on every EnterSavePoint call; true suppresses the whole lift in LiftDifficultLevel.
    /// </summary>
    private bool isGuideCheckPoint;

    /// <summary>
    /// Lifts the level and refreshes the progress UI unless the result page is pending, then may
    /// post the delayed level-task prompt.
    /// </summary>
    private void DisplaySavePointUIEffect()
    {
        if (isGoToResultPage) { 
            return;
        }
        endShowView();

        bool HaveTask = false;
        // A task is shown when the level-task page reports one, or in the event play mode.
        if ((LevelTaskPageControllerNew.WuJinHasTask))
        {
            HaveTask = true;
        }
        else if (CurPlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            HaveTask = true;
        }

        // The prompt is not posted while event mode is active or in the festival modes, even when
        // a task exists.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus()
            && !isChunJieMode
            && HaveTask
            )
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_NEW_LEVEL_TASK_SHOW_DELAY);
        }
    }

    /// <summary>
    /// 进入存档的时候结束ShowView
    /// </summary>
    private void endShowView()
    {
        // The lift runs first, so the length and progress refreshes that follow run after
        // difficultLevel has changed.
        LiftDifficultLevel();
        Player.sharedPlayer().RefreshCurLevelTotalLenth();
        GameBattleManager.instance.NewLevelRefreshJinDuAllUI();
    }
}
