/*
 * Runs the game's task system: it parses a tab- and space-separated task table into per-kind lists
 * and an id-to-task map. It keeps each task's progress, complete flag and reward flag in
 * SunnyPlayerPrefs under keys ending in the task id, and turns gameplay reports into progress.
 * Callers pass a target type string and an amount to OnKPIChanged, which updates only the tasks
 * filed under that string in currentActiveTasks. That map is rebuilt from today's randomly drawn
 * daily tasks and extended with level, skill, achievement and event milestone tasks. One instance
 * lives on a persistent GameObject made on first access to SharedTaskService, whose Awake loads
 * the table before building the map.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Collections;
using Core.Kernel.Cipher;
using System.Linq;

public class TaskService : MonoBehaviour, ITaskService
{
    /// <summary>
    /// Target type codes are plain strings compared with string equality. They key
    /// currentActiveTasks, they come from column 9 of each task row, and they are what callers pass
    /// to OnKPIChanged, so a caller's string must match a row's text exactly: "7" reaches only
    /// tasks whose row says 7.
    /// </summary>
    public static string TARGET_TYPE_LEFT_KILL_N = "0";
    public static string TARGET_TYPE_LEFT_KILL_S = "1";
    public static string TARGET_TYPE_LEFT_KILL_T = "2";
    public static string TARGET_TYPE_LEFT_KILL_H = "3";
    public static string TARGET_TYPE_LEFT_KILL_F = "4";
    public static string TARGET_TYPE_LEFT_KILL_G = "5";
    public static string TARGET_TYPE_LEFT_KILL_ANY = "6";
    public static string TARGET_TYPE_RIGHT_KILL_N = "7";
    public static string TARGET_TYPE_RIGHT_KILL_S = "8";
    public static string TARGET_TYPE_RIGHT_KILL_T = "9";
    public static string TARGET_TYPE_RIGHT_KILL_H = "10";
    public static string TARGET_TYPE_RIGHT_KILL_F = "11";
    public static string TARGET_TYPE_RIGHT_KILL_G = "12";
    public static string TARGET_TYPE_RIGHT_KILL_ANY = "13";
    public static string TARGET_TYPE_DOWN_KILL_N = "14";
    public static string TARGET_TYPE_DOWN_KILL_S = "15";
    public static string TARGET_TYPE_DOWN_KILL_T = "16";
    public static string TARGET_TYPE_DOWN_KILL_H = "17";
    public static string TARGET_TYPE_DOWN_KILL_F = "18";
    public static string TARGET_TYPE_DOWN_KILL_G = "19";
    public static string TARGET_TYPE_DOWN_KILL_ANY = "20";
    public static string TARGET_TYPE_AOE_KILL_N = "21";
    public static string TARGET_TYPE_AOE_KILL_S = "22";
    public static string TARGET_TYPE_AOE_KILL_T = "23";
    public static string TARGET_TYPE_AOE_KILL_H = "24";
    public static string TARGET_TYPE_AOE_KILL_G = "25";
    public static string TARGET_TYPE_UP_KILL_F = "26";
    public static string TARGET_TYPE_AOE_KILL_ANY = "27";
    public static string TARGET_TYPE_COMBO_KILL_N = "28";
    public static string TARGET_TYPE_COMBO_KILL_S = "29";
    public static string TARGET_TYPE_COMBO_KILL_T = "30";
    public static string TARGET_TYPE_COMBO_KILL_H = "31";
    public static string TARGET_TYPE_COMBO_KILL_F = "32";
    public static string TARGET_TYPE_COMBO_KILL_G = "33";
    public static string TARGET_TYPE_COMBO_KILL_ANY = "34";
    public static string TARGET_TYPE_KILL_N = "35";
    public static string TARGET_TYPE_KILL_S = "36";
    public static string TARGET_TYPE_KILL_T = "37";
    public static string TARGET_TYPE_KILL_H = "38";
    public static string TARGET_TYPE_KILL_F = "39";
    public static string TARGET_TYPE_KILL_G = "40";
    public static string TARGET_TYPE_KILL_ANY = "41";
    public static string TARGET_TYPE_SHIELD_KILL_N = "42";
    public static string TARGET_TYPE_SHIELD_KILL_S = "43";
    public static string TARGET_TYPE_SHIELD_KILL_T = "44";
    public static string TARGET_TYPE_SHIELD_KILL_H = "45";
    public static string TARGET_TYPE_SHIELD_KILL_F = "46";
    public static string TARGET_TYPE_SHIELD_KILL_G = "47";
    public static string TARGET_TYPE_SHIELD_KILL_ANY = "48";
    public static string TARGET_TYPE_FLASH_KILL_N = "49";
    public static string TARGET_TYPE_FLASH_KILL_S = "50";
    public static string TARGET_TYPE_FLASH_KILL_T = "51";
    public static string TARGET_TYPE_FLASH_KILL_H = "52";
    public static string TARGET_TYPE_FLASH_KILL_F = "53";
    public static string TARGET_TYPE_FLASH_KILL_G = "54";
    public static string TARGET_TYPE_FLASH_KILL_ANY = "55";
    public static string TARGET_TYPE_TOOL_KILL_N = "56";
    public static string TARGET_TYPE_TOOL_KILL_S = "57";
    public static string TARGET_TYPE_TOOL_KILL_T = "58";
    public static string TARGET_TYPE_TOOL_KILL_H = "59";
    public static string TARGET_TYPE_TOOL_KILL_F = "60";
    public static string TARGET_TYPE_TOOL_KILL_G = "61";
    public static string TARGET_TYPE_TOOL_KILL_ANY = "62";
    public static string TARGET_TYPE_TURN = "63";
    public static string TARGET_TYPE_JUMP = "64";
    public static string TARGET_TYPE_ROLL = "65";
    public static string TARGET_TYPE_CLIMB = "66";
    public static string TARGET_TYPE_IN_FEVER = "67";
    public static string TARGET_TYPE_FEVER_GET_COIN = "68";
    public static string TARGET_TYPE_GET_COIN = "69";
    public static string TARGET_TYPE_BUY_CHEST = "70";
    public static string TARGET_TYPE_OPEN_CHEST = "71";
    public static string TARGET_TYPE_UPDATE_WEAPON = "72";
    public static string TARGET_TYPE_EVOLUTION_WEAPON = "73";
    public static string TARGET_TYPE_GET_DIAMOND = "74";
    public static string TARGET_TYPE_USE_DIAMOND = "75";
    public static string TARGET_TYPE_PICK_TOOL_ANY = "76";
    public static string TARGET_TYPE_PICK_ENERGY_TOOL = "77";
    public static string TARGET_TYPE_PICK_SHAIED_TOOL = "78";
    public static string TARGET_TYPE_PICK_FLASH_TOOL = "79";
    public static string TARGET_TYPE_GET_ENERGY_IN_ENERGY_TOOL = "80";
    public static string TARGET_TYPE_ARRIVE_CHECK_POIONT = "81";
    public static string TARGET_TYPE_FINISH_LEVEL_TASK = "82";
    public static string TARGET_TYPE_TOTAL_COMBO = "83";
    public static string TARGET_TYPE_HIGHEST_COMBO = "84";
    public static string TARGET_TYPE_TOTAL_SCORE = "85";
    public static string TARGET_TYPE_HIGHEST_SCORE = "86";
    public static string TARGET_TYPE_PERFECT_ATTACK = "87";
    public static string TARGET_TYPE_TOTAL_DISTENCE = "88";
    public static string TARGET_TYPE_GET_MAX_WEAPON = "89";
    public static string TARGET_TYPE_HIGHEST_TOLLGATE = "90";
    public static string TARGET_TYPE_DEFEAT_BOSS = "91";
    public static string TARGET_TYPE_SIDE_KILL_N = "92";
    public static string TARGET_TYPE_SIDE_KILL_S = "93";
    public static string TARGET_TYPE_SIDE_KILL_T = "94";
    public static string TARGET_TYPE_SIDE_KILL_H = "95";
    public static string TARGET_TYPE_SIDE_KILL_F = "96";
    public static string TARGET_TYPE_SIDE_KILL_G = "97";
    public static string TARGET_TYPE_SIDE_KILL_ANY = "98";
    public static string TARGET_TYPE_COLLECT_SUIT = "99";
    public static string TARGET_TYPE_SHARE_SLASHANDGIRL = "100";
    public static string TARGET_TYPE_KILL_BOX = "101";
    public static string TARGET_TYPE_HURT = "102";
    public static string TARGET_TYPE_BEKILL_BY_MOSTER = "103";
    public static string TARGET_TYPE_KILL_COIN = "104";
    public static string TARGET_TYPE_JOIN_DIFFENT_EVENT = "105";
    public static string TARGET_TYPE_PLAY_NORMAL_GAME = "106";
    public static string TARGET_TYPE_REBIRTH = "107";
    public static string TARGET_TYPE_USE_SCOREUP_TOOL = "108";
    public static string TARGET_TYPE_USE_PERFECTUP_TOOL = "109";
    public static string TARGET_TYPE_USE_ADDBLOOD_TOOL = "110";
    public static string TARGET_TYPE_GET_YUREN = "111";
    public static string TARGET_TYPE_GET_HUSHI_CHEST = "112";
    public static string TARGET_TYPE_GET_SUMMER_CHEST = "113";
    public static string TARGET_TYPE_GET_Halloween_CHEST = "114";
    public static string TARGET_TYPE_GET_Christmas_CHEST = "115";
    /// <summary>
    /// The codes from here on carry leading zeros, and because matching is by string, "0001" is a
    /// different key from "1", and "0038" is a different key from "00038".
    /// </summary>
    public static string TARGET_TYPE_SENIOR_CARD_BUY = "0000";
    public static string TARGET_TYPE_LOOK_ROLE_MAP = "0003";
    public static string TARGET_TYPR_BUY_CION = "0001";
    public static string TARGET_TYPE_USE_CION = "0002";
    public static string TARGET_TYPE_DIAMONDS_BUY = "0004";
    public static string TARGET_TYPE_DIAMONDS_USE = "0005";
    public static string TARGET_TYPE_TIME = "0006";
    public static string TARGET_TYPE_SCORE = "0007";
    public static string TARGET_TYPE_JUMP_OVER_OBSTACLES = "0008";
    public static string TARGET_TYPE_SLIDE_OVER_OBSTACLES = "0009";
    public static string TARGET_TYPE_OBSTACLE_FLY_AWAY = "00010";
    public static string TARGET_TYPE_JIELI = "00011";
    public static string TARGET_TYPE_MAGNET_COLLECT = "00012";
    public static string TARGET_TYPE_SHIELD_COLLECT = "00013";
    public static string TARGET_TYPE_DOUBLECION_COLLECT = "00014";
    public static string TARGET_TYPE_GET_RANK = "00015";
    public static string TARGET_TYPE_ENLARGE_COLLECT = "00016";
    public static string TARGET_TYPE_START_SPRINT_USE = "00017";
    public static string TARGET_TYPE_START_SPRINT_BUY = "00018";
    public static string TARGET_TYPE_LIFE_JIELI_USE = "00019";
    public static string TARGET_TYPE_LIFE_JIELI_BUY = "00020";
    public static string TARGET_TYPE_EVENT_PROGRSS_REWARD = "00021";
    public static string TARGET_TYPE_MYSTERIOUS_BUY = "00022";
    public static string TARGET_TYPE_REVIVE_USE = "00023";
    public static string TARGET_TYPE_CARD_UPGREDE = "00024";
    public static string TARGET_TYPE_TAIL_UPGRADE = "00025";
    public static string TARGET_TYPE_PROP_UPGRADE = "00026";
    public static string TARGET_TYPE_PET_UPGRADE = "00027";
    public static string TARGET_TYPE_CARD_EVOLUTION = "00028";
    public static string TARGET_TYPE_STAR_GAME_CLASSIC = "00029";
    public static string TARGET_TYPE_STAR_FLIGHT_MODE = "00030";
    public static string TARGET_TYPE_EVENT_COIN_GET = "00031";
    public static string TARGET_TYPE_TAIL_BUY = "00033";
    public static string TARGET_TYPE_TAIL_EQUIPMENT = "00034";
    public static string TARGET_TYPE_LOOK_PET_MAP = "00035";
    public static string TARGET_TYPE_PET_EQUIPMENT = "00036";
    public static string TARGET_TYPE_CARD_BUY = "00037";
    public static string TARGET_TYPE_SHIELD_EFFECTION = "0038";
    public static string TARGET_TYPE_SHARED_GAME = "00039";
    public static string TARGET_TYPE_COMPLETE_TASK = "00040";
    public static string TARGET_TYPE_ENLARGE_EFFECTION = "0041";
    public static string TARGET_TYPE_GAME_METERS = "00042";
    public static string TARGET_TYPE_SCORE_ADDITION = "00043";
    public static string TARGET_TYPE_GET_BADGE = "00044";
    public static string TARGET_TYPE_LOOK_SCORE_ADDITION = "00045";
    public static string TARGET_TYPE_CARD_5GET = "00046";
    public static string TARGET_TYPE_SENIOR_CARD_5GET = "00047";
    public static string TARGET_TYPE_CARD_UPGRADE = "00048";
    public static string TARGET_TYPE_PAST_HIGHEST_POINT = "00049";
    public static string TARGET_TYPE_WEEK_HIGHEST_POINT = "00050";
    public static string TARGET_TYPE_CARD_GET_RANDOM = "00051";
    public static string TARGET_TYPE_MANGET_OVER = "00052";
    public static string TARGET_TYPE_SHIELD_OVER = "00053";
    public static string TARGET_TYPE_DOUBLECION_OVER = "00054";
    public static string TARGET_TYPE_ENLARGE_OVER = "00055";
    public static string TARGET_TYPE_COLLECTION_FLIGTH_ENERGY = "00057";
    public static string TARGET_TYPE_MAGNET_EFFECTION = "00058";
    public static string TARGET_TYPE_DOUBLECOIN_EFFECTION = "00060";
    public static string TARGET_TYPE_SCORE_UP_EFFECTION = "00062";
    public static string TARGET_TYPE_SUPER_JUMP_EFFECTION = "00063";
    public static string TARGET_TYPE_ACCELERATOR_EFFECTION = "00064";
    public static string TARGET_TYPE_EXTRACT_PET = "00065";
    public static string TARGET_TYPE_END_GAME_UPGRADE = "00066";
    public static string TARGET_TYPE_FEED_A_CARD = "00067";
    public static string TARGET_TYPE_PAOPAO_UPGRADE_ONE = "00068";
    public static string TARGET_TYPE_MYSTERIOUS_USE = "00069";
    public static string TARGET_TYPE_WATER_BUY = "00070";
    public static string TARGET_TYPE_PET_UPGRADE_ONE = "00071";
    public static string TARGET_TYPE_PLAYER_EVOLUTION_ONE = "00072";
    public static string TARGET_TYPE_GET_ANY_TOOL = "00073";
    public static string TARGET_TYPE_UPGRADE_ANY_TOOL_one = "00074";
    public static string TARGET_TYPE_CHANGE_WAYS = "00075";
    public static string TARGET_TYPE_CHANGE_TEAM_ONE = "00076";
    public static string TARGET_TYPE_PUT_ON_PLAYER_TWO = "00077";
    public static string TARGET_TYPE_PUT_ON_PLAYER_THREE = "00078";
    public static string TARGET_TYPE_GET_CARD_ONE = "00079";
    public static string TARGET_TYPE_GET_CARD_FIVE = "00080";
    public static string TARGET_TYPE_GET_WATER_IN_GAME = "00081";
    public static string TARGET_TYPE_GET_DIAMOND_IN_GAME = "00082";
    public static string TARGET_TYPE_INTO_ALLEY = "00083";
    public static string TARGET_TYPE_JUMP_SHRIMP = "00084";
    public static string TARGET_TYPE_JUMP_SHARK = "00085";
    public static string TARGET_TYPE_AGAINST_WALL = "00086";
    public static string TARGET_TYPE_DODGE = "00087";
    public static string TARGET_TYPE_JUMP_CLIFF = "00088";
    public static string TARGET_TYPE_USE_BOMB = "00089";
    public static string TARGET_TYE_IN_BOSS_BATTLE = "00090";

    /// <summary>
    /// Each key property returns a GMKeys constant on every access. The per-task keys (progress,
    /// complete, reward, daily progress) get the task id appended as text, so with
    /// TASK_PROGRESS_KEY task 12 has its own entry at TASK_PROGRESS_KEY + "12".
    /// </summary>
    public static string GET_REWARD_TASK_KEY
    {
        get { return GMKeys.KT_RWD; }
    }
    public static string TASK_GET_REWARD_BADGELEVEL_KEY
    {
        get { return GMKeys.K_DT_RWD; }
    }
    private static string DAILY_TASK_DATE_KEY
    {
        get { return GMKeys.K_DT_DATE; }
    }
    private static string DAILY_TASK_LIST_KEY
    {
        get { return GMKeys.K_DT_LIST; }
    }
    private static string MAIN_TASK_STEP_KEY
    {
        get { return GMKeys.K_DT_STEP; }
    }
    private static string TASK_PROGRESS_KEY
    {
        get { return GMKeys.KT_P_; }
    }
    private static string DAILY_TASK_PROGRESS_KEY
    {
        get { return GMKeys.K_DT_P; }
    }
    private static string TASK_ISCOMPLETE_KEY
    {
        get { return GMKeys.KT_IC_; }
    }
    private static string TASK_IS_GET_REWARD_KEY
    {
        get { return GMKeys.KT_IG_; }
    }
    private static string DAILY_TASK_REFRESH_COUNT_KEY
    {
        get { return GMKeys.K_DT_R_N; }
    }
    private static string TASK_SERVICE_KEY
    {
        get { return GMKeys.KT_SV; }
    }
    private static string ACHIEVEMENT_ID_TO_LEVEL_KEY
    {
        get { return GMKeys.K_ACHIEVE_KEY; }
    }

    public static int TASK_GOTO_PLAY_GAME = 0;
    public static int TASK_GOTO_TAIL_PAGE = 1;
    public static int TASK_GOTO_PLAYER_PAGE = 2;
    public static int TASK_GOTO_TOOL_PAGE = 3;
    public static int TASK_GOTO_BADGE_PAGE = 4;
    public static int TASK_GOTO_EVENT = 5;
    public static int TASK_GOTO_PET = 6;
    public static int TASK_GOTO_DAILY_TASK = 7;
    public static int TASK_GOTO_STAMINA = 8;
    public static int TASK_GOTO_BUY_PLAYER = 9;
    public static int TASK_GOTO_BUY_COIN = 10;
    public static int TASK_GOTO_HOME = 11;

    private List<int> myNotifiList = new List<int>();
    /// <summary>
    /// Stored by setCurrectId and read back by CurrectId and CurrectIdiscomepletOrNot; it is not
    /// checked against the task table when set.
    /// </summary>
    private int currectTaskId;

    //是否需要今日任务列表
    private bool isNeedTasksList = true;
    /// <summary>
    /// Number of daily tasks drawn in list mode. GetTodayMyTaskID also needs at least this many
    /// candidates or it returns an empty list, and RefreshTodayTask compares the refresh count
    /// against it. It is static and public, so a change affects every later draw.
    /// </summary>
    public static int dailyTasksNumber = 3;

    private int _currentGameTotalCount;
    private string _md5_currentGameTotalCount = "";
    /// <summary>
    /// The value is mirrored by an MD5Ex hash kept in _md5_currentGameTotalCount. The setter writes
    /// both, and the getter recomputes the hash of the stored int and throws if the two differ, so
    /// every write must go through the setter: assigning _currentGameTotalCount directly would make
    /// the next read throw. Inite assigns 0 through the setter during Awake, which gives the hash a
    /// matching value before any read.
    /// </summary>
    public int currentGameTotalCount
    {
        get
        {
            if (!_md5_currentGameTotalCount.Equals(MD5Ex.encrypt(_currentGameTotalCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _currentGameTotalCount;
        }
        set
        {
            _currentGameTotalCount = value;
            _md5_currentGameTotalCount = MD5Ex.encrypt(_currentGameTotalCount);
        }
    }
    private int _currentGameRankTypeTotalCount;
    private string _md5_currentGameRankTypeTotalCount = "";
    /// <summary>
    /// Same hash check as currentGameTotalCount, for the rank-type count; a += on this property
    /// first reads and checks, then writes the new value together with its hash.
    /// </summary>
    public int currentGameRankTypeTotalCount
    {
        get
        {
            if (!_md5_currentGameRankTypeTotalCount.Equals(MD5Ex.encrypt(_currentGameRankTypeTotalCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _currentGameRankTypeTotalCount;
        }
        set
        {
            _currentGameRankTypeTotalCount = value;
            _md5_currentGameRankTypeTotalCount = MD5Ex.encrypt(_currentGameRankTypeTotalCount);
        }
    }

    /// <summary>
    /// Drops the singleton so that the next SharedTaskService access creates a new host object,
    /// whose Awake reloads the whole task table and rebuilds the active map. In-memory state such
    /// as currentLevelTasks and the game counters is lost, while values already written to
    /// SunnyPlayerPrefs stay. The test uses Unity's object truth check, which is false for an
    /// object already destroyed.
    /// </summary>
    public static void ResetTaskService()
    {
        _sharedInstance = null;
        if (taskServiceObject)
        {
            DestroyImmediate(taskServiceObject);
        }
    }
    static GameObject taskServiceObject;
    static TaskService _sharedInstance;
    /**
    * Return singleton instance. Create it if not exist.
    */
    public static ITaskService SharedTaskService
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed component as missing, so a new host
            // is also built after the old one is destroyed. AddComponent runs Awake at once on
            // this newly made active object, so the instance returned already has its tasks
            // loaded. DontDestroyOnLoad keeps it across scene loads.
            if (!_sharedInstance)
            {
                taskServiceObject = new GameObject("Default TaskService");
                DontDestroyOnLoad(taskServiceObject);
                _sharedInstance = taskServiceObject.AddComponent<TaskService>();
            }
            
            return _sharedInstance;
        }
    }

    private TimeService gmTime
    {
        // Looked up from the factory on every access and cast with as, so it yields null if the
        // factory returns some other type of time service.
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService; }
    }

    void Awake()
    {
        Initailize();
    }

    /// <summary>
    /// Public flag written by SetIsFeverLevel; the level task draw in GetNewLevelTask decides about
    /// fever tasks from the "s000" function switch and the character level instead.
    /// </summary>
    public bool feverLevel = false;

    public void SetIsFeverLevel(bool _bool)
    {
        feverLevel = _bool;
    }

    public GameObject GetObj()
    {
        return taskServiceObject;
    }
    public void Initailize()
    {
        // Order matters: BuildCurrentActiveTasks looks up the saved daily ids in allTasksIdToTask,
        // which LoadAllTasks must fill first, and Inite sets both counters through their setters
        // so their hashes exist before any read.
        LoadAllTasks();
        BuildCurrentActiveTasks();
        Inite();
    }
    public void Inite()
    {
        // Goes through the setters so each hash is refreshed with its value; call this to clear
        // both per-game counters.
        currentGameTotalCount = 0;
        currentGameRankTypeTotalCount = 0;
    }

    /// <summary>
    /// Filled by LoadAllTasks in table order: badgeTasks is indexed by position in GetBadgeTasks,
    /// mainTasks by the saved main step, and allLevelTasks holds one list per level group number
    /// taken from column 11.
    /// </summary>
    IList<JinxTask> badgeTasks;
    IList<JinxTask> dailyTasksList;
    IList<JinxTask> mainTasks;
    IList<JinxTask> levelTasks;
    IList<JinxTask> levelTasks0;
    IList<JinxTask> levelTasks1;
    IList<JinxTask> levelTasks2;
    IList<IList<JinxTask>> allLevelTasks;
    /// <summary>
    /// The level tasks from the latest GetNewLevelTask draw, which are also registered in
    /// currentActiveTasks; UnActiveLevelTask removes exactly these before a new draw.
    /// </summary>
    IList<JinxTask> currentLevelTasks;

    TextAsset allTasksTextData;
    /// <summary>
    /// Every parsed row, keyed by id, whatever its kind. The per-kind lists hold the same objects,
    /// so a change to a JinxTask seen through one collection shows in all of them. Every indexer
    /// lookup here throws KeyNotFoundException for an unknown id.
    /// </summary>
    IDictionary<int, JinxTask> allTasksIdToTask;
    /// <summary>
    /// Maps each target type to the tasks currently collecting progress; OnKPIChanged reads only
    /// this map. BuildCurrentActiveTasks replaces it as a whole, dropping any level, skill,
    /// achievement or event tasks registered earlier.
    /// </summary>
    IDictionary<string, IList<JinxTask>> currentActiveTasks;
    //对应剑影自己的任务配置表
    public void LoadAllTasks()
    {
        // Every call replaces all the table collections with new empty ones before parsing, so
        // calling it again discards the in-memory lists and level groups. currentActiveTasks is
        // not touched and keeps the old task objects until it is rebuilt. The whole table arrives
        // as one string split on '\n'.
        allTasksIdToTask = new Dictionary<int, JinxTask>();
        mainTasks = new List<JinxTask>();
        dailyTasksList = new List<JinxTask>();
        badgeTasks = new List<JinxTask>();
        levelTasks0 = new List<JinxTask>();
        levelTasks1 = new List<JinxTask>();
        levelTasks2 = new List<JinxTask>();
        allLevelTasks = new List<IList<JinxTask>>();
        string[] taskString = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("TasklistEX", true).Split('\n');

        // The table ends at the first empty line. For the lines header, a, b, "", c the loop stops
        // at index 3 and sets the count to 4, so only rows 1 to 3 are visited; row 3, being blank,
        // ends parsing and c is never read. Without an empty line every line is visited.
        int defaultTaskLineCount = 0;
        for (int i = 0; i < taskString.Length; i++)
        {
            if (taskString[i].Length == 0)
            {
                defaultTaskLineCount = i + 1;
                break;
            }
            else
            {
                defaultTaskLineCount = taskString.Length;
            }
        }
        // Row 0 is skipped as the header. A line holding only '\r' or spaces passes the empty-line
        // scan above but is caught by the Trim check below, which also stops parsing.
        for (int i = 1; i < defaultTaskLineCount; i++)
        {
            IList<Reward> rewards = new List<Reward>();
            JinxTask jinxTask = new JinxTask();
            jinxTask.characters = new HashSet<int>();
        
            if (taskString[i].Trim().Length == 0)
                break;
        
            // Fields are split on tabs and on spaces alike, so no cell can hold a space; the task
            // name in column 5 uses underscores, which are turned back into spaces further down.
            string[] csvTabs = taskString[i].Split('\t', ' ');
            csvTabs = DeleteStringBlank.DeleteBlank(csvTabs);//剔除数组中的空格

            // Counts tokens up to the first empty one; after DeleteBlank this normally equals the
            // full token count, which decides how many reward pairs follow column 14.
            int rewardCount = 0;
            for (int j = 0; j < csvTabs.Length; j++)
            {
                if (csvTabs[j].Length == 0)
                {
                    rewardCount = j;
                    break;
                }
                else
                {
                    rewardCount = csvTabs.Length;
                }
            }
            //id ( csvTabs[0] )
            int curid = int.Parse(csvTabs[0] + "");
            // Column layout read below: 0 id, 1 task kind, 2 target mode bits, 3 and 4 character
            // ids with -1 for none, 5 name, 7 level type, 8 one-time flag (1 means true), 9 target
            // type, 10 target count, 11 daily type or level group, 12 description, 13 isRewardType
            // (the tier used for daily picks), 14 exp, then reward type and count pairs from 15.
            // Column 6 is not read. A non-numeric cell in any numeric column makes int.Parse throw
            // and stops the whole load.
            jinxTask.id = curid;


            //目标模式  (csvTabs[2])
            int _targetMode = int.Parse(csvTabs[2]);
            // OnKPIChanged tests this against bits 0 and 1; a row whose mode has neither bit set
            // (for example 0 or 4) never gains progress there.
            jinxTask.targetMode = _targetMode;
            //角色  (csvTabs[3])
            for (int j = 3; j < 5; j++)
            {
                // Both character cells must be numbers. -1 means no character, and the set ignores
                // a repeated id, so the cells 2 and 2 give one entry.
                int char_index = int.Parse(csvTabs[j]);
                if (char_index != -1)
                {
                    jinxTask.characters.Add(char_index);
                }
            }

            jinxTask.taskName = csvTabs[5].Replace("_", " ");
            //taskLevelType  (csvTabs[7])
            jinxTask.levelType = int.Parse(csvTabs[7]);
            //一次性重复任务
            if (int.Parse(csvTabs[8]) == 1)
            {
                jinxTask.isDisposable = true;
            }
            else
            {
                jinxTask.isDisposable = false;
            }

            //targetType  (csvTabs[9])
            string _targetType = csvTabs[9];
            jinxTask.targetType = _targetType;
            int _targetCount = int.Parse(csvTabs[10]);
            jinxTask.targetCount = _targetCount;
            // For LEVEL_TASK rows this same column is the index of the group list in
            // allLevelTasks.
            int _taskTypeForDaliy = int.Parse(csvTabs[11]);
            jinxTask.taskTypeForDaliy = _taskTypeForDaliy;
            jinxTask.disc = csvTabs[12];
            jinxTask.isRewardType = int.Parse(csvTabs[13]);
            jinxTask.pushMapRewardExp = int.Parse(csvTabs[14]);

            // Reward pairs start at column 15. With 20 tokens, (20 - 15) / 2 = 2 pairs are read
            // from columns 15-16 and 17-18, and the odd token at 19 is ignored; with exactly 15
            // tokens the task has no rewards.
            int rewardIndexCount = (rewardCount - 15) / 2;
            for (int j = 0; j < rewardIndexCount; j++)
            {
                Reward reward = new Reward();
                string rewardType = csvTabs[15 + j * 2];
                reward.rewardType = rewardType;
                int rewardCount2 = int.Parse(csvTabs[15 + j * 2 + 1]);
                reward.rewardCount = rewardCount2;

                rewards.Add(reward);
            }
            jinxTask.rewards = rewards;
            //taskType (csvTabs[1])
            string curType = csvTabs[1];
            // The kind in column 1 decides which list gets the task. SKILL_TASK and
            // ACHIEVEMENT_TASK rows, and rows of an unknown kind, go only into allTasksIdToTask
            // and gain progress only after AddActiveTask or AddSkillActiveTask registers them. A
            // row of unknown kind keeps whatever JinxTaskType a new JinxTask starts with.
            if (curType == "MAIN_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.MAIN_TASK;
                mainTasks.Add(jinxTask);
            }
            else if (curType == "DAILY_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.DAILY_TASK;
                dailyTasksList.Add(jinxTask);
            }
            else if (curType == "BADGE_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.BADGE_TASK;
                badgeTasks.Add(jinxTask);
            }
            else if (curType == "SKILL_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.SKILL_TASK;
            }
            else if (curType == "LEVEL_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.LEVEL_TASK;
                // A new group list is added only when a row's group equals the current group
                // count, so level rows must come in group order with no gaps. Groups 0, 0, 1 give
                // two lists, but a first level row with group 2 adds one list and then indexing
                // [2] throws ArgumentOutOfRangeException.
                if (allLevelTasks.Count < jinxTask.taskTypeForDaliy + 1)
                {
                    levelTasks = new List<JinxTask>();
                    allLevelTasks.Add(levelTasks);
                }
                allLevelTasks[jinxTask.taskTypeForDaliy].Add(jinxTask);

            }
            else if (curType == "ACHIEVEMENT_TASK")
            {
                jinxTask.JinxTaskType = JinxTaskType.ACHIEVEMENT_TASK;
            }
            else
            {
                Debug.Log("Task Type Not Contain!!!");
            }
            // Dictionary.Add throws ArgumentException on a repeated id, which aborts the load with
            // the earlier rows already added.
            allTasksIdToTask.Add(jinxTask.id, jinxTask);
        }
    }

    // *****************************************任务属性函数**********************************
    /**
     * Get a task by its id
     * @param taskId Task's id
     * @return task
     */
    public JinxTask GetTaskWithTaskId(int taskId)
    {
        // Throws KeyNotFoundException for an id that is not in the table; GetAssignTask does the
        // same lookup.
        return allTasksIdToTask[taskId];
    }

    /**
     * 获取任务配置属性，并返回进度值
     * @param id Task's id
     * @return current count of progress
     */
    public int GetTaskProgressCurrentCount(int id)
    {
        // A missing entry reads as 0 and is not created. This is the shared progress written by
        // OnKPIChanged, kept apart from the daily progress entry.
        string KT_P_id = TASK_PROGRESS_KEY + id;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(KT_P_id))
        {
            return 0;
        }
        else
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(KT_P_id);
        }
    }

    public IList<JinxTask> GetMainTask()
    {
        return mainTasks;
    }
    public void SetTaskProgressCurrentCount(int id, int count)
    {
        PreviewLabs.SunnyPlayerPrefs.SetInt(TASK_PROGRESS_KEY + id,count,false);
    }

    /**
     * Know whether a task is complete
     * @param id Task's Id
     * @return isComplete
     */
    public bool GetTaskIsComplete(int id)
    {
        // A missing entry reads as false.
        string isCompleted = TASK_ISCOMPLETE_KEY + id;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(isCompleted))
        {
            return false;
        }
        else
        {
            return PreviewLabs.SunnyPlayerPrefs.GetBool(isCompleted);
        }
    }
    //这个方法现在看来是 若存入的值和与已经存在的值不同才操作
    public void SetTaskIsComplete(int id, bool boolnumber,bool _flash = true)
    {
        // Writes only when the value changes: if the stored flag already equals boolnumber nothing
        // happens, and a missing key always leads to a write.
        string isCompleted = TASK_ISCOMPLETE_KEY + id;
        //判断存入的数据和原数据不同才操作 若是相同则是无效操作
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(isCompleted) && PreviewLabs.SunnyPlayerPrefs.GetBool(isCompleted) == boolnumber)
            return;
        if (_flash)
        {
            PreviewLabs.SunnyPlayerPrefs.SetBool(isCompleted, boolnumber, false);
        }
        else
            PreviewLabs.SunnyPlayerPrefs.SetBool(isCompleted, boolnumber, false);
    }
    public void DeleteTaskIsComplete(int id)
    {
        // Deleting rather than writing false makes GetTaskIsComplete read false and lets the next
        // SetTaskIsComplete store whatever value it gets.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(TASK_ISCOMPLETE_KEY + id, true);
    }

    /**
   * Know whether a task's reward is lingqued
   * @param id Task's Id
   * @return isGetReward
   */
    public bool GetTaskIsGetReward(int id)
    {
        // A missing entry reads as false, meaning the reward has not been claimed.
        string isGetReward = TASK_IS_GET_REWARD_KEY + id;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(isGetReward))
        {
            return false;
        }
        else
        {
            return PreviewLabs.SunnyPlayerPrefs.GetBool(isGetReward);
        }
    }
    /**
    * Set whether a task's reward is lingquuer
    * @param id Task's Id
    * @param boolnumber isGetReward
    */
    public void SetTaskIsGetReward(int id, bool boolnumber)
    {
        // Unlike SetTaskIsComplete, this writes every time, even when the stored value is already
        // the same.
        PreviewLabs.SunnyPlayerPrefs.SetBool(TASK_IS_GET_REWARD_KEY + id, boolnumber, false);
    }
    public void DeleteTaskIsGetReward(int id)
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(TASK_IS_GET_REWARD_KEY + id, true);
    }

    /**
     * Get a task by its id
     * @param id Task's Id
     * @return task
     */
    public JinxTask GetAssignTask(int id)
    {
        return allTasksIdToTask[id];
    }

    /**
     * Reset some task's status
     * @param taskList A task list, which may be not parallel.
     */
    public void ReSetTaskStatus(IList<JinxTask> taskList)
    {
        // Puts each listed task back to its starting state, with progress 0 and both flags
        // removed; the separate daily progress entry is left as it is.
        for (int i = 0; i < taskList.Count; i++)
        {
            SetTaskProgressCurrentCount(taskList[i].id, 0);
            DeleteTaskIsComplete(taskList[i].id);
            DeleteTaskIsGetReward(taskList[i].id);
        }
    }

    private IList<JinxTask> InitializeDailyList()
    {
        // Awake fills dailyTasksList through LoadAllTasks, so this reload runs only if that has
        // not happened on this instance.
        if (dailyTasksList == null)
        {
            LoadAllTasks();
        }
        
        return dailyTasksList;
    }
    //第二个参数是判定ID是否重点，如果重复则继续，
    int GetDiffrentint(IList<int> _intlist, IList<int> _suijiList)
    {
        // Draws one candidate id at random and returns -1 if it is already chosen, leaving the
        // retry to the caller. With candidates 4, 7, 9 and 7 already chosen, a draw of 7 returns
        // -1 and a draw of 9 returns 9. Candidate ids come from dictionary keys and so are
        // distinct, which lets the caller's loop fill its list.
        int suiji = UnityEngine.Random.Range(0, _suijiList.Count);
        suiji = _suijiList[suiji];
        for (int i = 0; i < _intlist.Count; i++)
        {
            if (suiji == _intlist[i])
            {
                return -1;
            }
        }
        return suiji;

    }

    public IList<JinxTask> GetTodayDailyTasks()
    {
        // Builds task objects from the saved id list. It returns null when no list has been saved
        // or the saved string is empty, and an empty list when an empty array was saved.
        IList<JinxTask> tasks = new List<JinxTask>();
        
        //如果task id 列表不为空
        if (GetDailyTaskIDList() != null)
        {
            IList<int> taskIDList = GetDailyTaskIDList();
            
            // In single-task mode, once the first saved task is both complete and rewarded,
            // RefreshTodayTask may replace the list before it is returned; it does so only when
            // the refresh count has reached dailyTasksNumber.
            if (!isNeedTasksList)
            {
                if (GetTaskIsComplete(taskIDList[0]) && GetTaskIsGetReward(taskIDList[0]))
                {
                    RefreshTodayTask();
                    taskIDList = GetDailyTaskIDList();
                }
            }
            
            for (int i = 0; i < taskIDList.Count; i++)
            {
                // A saved id that is missing from the current table throws KeyNotFoundException
                // here.
                tasks.Add(allTasksIdToTask[taskIDList[i]]);
            }
            return tasks;
        }
        else
        {
            return null;
        }
    }
    public void RefreshTodayDailyTaskList()
    {
        // Draws and saves a new daily list in the current mode, which also resets those tasks'
        // progress and flags and rebuilds currentActiveTasks; in single-task mode the refresh
        // count then goes back to 0.
        SetDailyTaskIDList(InitializeDailyList(), isNeedTasksList);
        if (!isNeedTasksList) { SetDailyTaskRefreshCount(0); }
    }
    //Do it when the current task type is false,  use it when preload scene
    private void RefreshTodayTask()
    {
        // Replaces today's list with one new task only when the refresh count is at least
        // dailyTasksNumber, then raises the count. With 3 daily tasks, a count of 3 gives a new
        // list and a count of 4, while a count of 2 leaves everything as it is.
        int freshCount = GetDailyTaskRefreshCount();
        //刷新次数如果大于每日任务最大个数，刷新
        if (freshCount >= dailyTasksNumber)
        {
            SetDailyTaskIDList(InitializeDailyList(), false);
            freshCount = freshCount + 1;
            SetDailyTaskRefreshCount(freshCount);
        }
    }

    // 获取任务ID表
    private IList<int> GetDailyTaskIDList()
    {
        // The list is stored as a JSON array of ints written by SetDailyTaskIDList; each element
        // is turned into text and parsed back, so a non-integer element throws.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(DAILY_TASK_LIST_KEY))
            return null;
        string arrrymsg = PreviewLabs.SunnyPlayerPrefs.GetString(DAILY_TASK_LIST_KEY);
        //如果数组信息为空(已经经过卸载存档了) 返回null
        if (arrrymsg == "")
            return null;
        JsonData MyUnlockJsonGuaiWu = LitJson.JsonMapper.ToObject(arrrymsg);
        IList<int> mylist = new List<int>();
        for (int i = 0; i < MyUnlockJsonGuaiWu.Count; i++)
        {
            mylist.Add(int.Parse(MyUnlockJsonGuaiWu[i].ToString()));
        }
        return mylist;
    }
    //返回可以加入任务的任务id集合
    private IList<int> GetCanjoinTaskIDList(IList<JinxTask> tasks)
    {
        IList<int> canJoinTask = new List<int>();
        // Picks the daily candidates by tier. The first pass finds the highest isRewardType among
        // the tasks; the second caps the player's GetMaxTravel("") value at that tier and keeps
        // only tasks whose tier equals the capped value. With tiers 0, 1 and 2, a max travel of 5
        // caps to 2 and keeps tier-2 tasks, and a max travel of 1 keeps tier-1 tasks. With tiers 0
        // and 2 and a max travel of 1, nothing matches and the result is empty, as it is for an
        // empty task list.
        int maxRangeStart = -1;
        int i = 0;
        for (i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].isRewardType > maxRangeStart)
            {
                maxRangeStart = tasks[i].isRewardType;
            }
        }
        //这个for循环再一次确定BOSS数目
        for ( i = 0; i < tasks.Count; i++)
        {
            int maxBossAttackCount = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("");
            if (maxBossAttackCount>maxRangeStart)
            {
                maxBossAttackCount = maxRangeStart;
            }

            if (maxBossAttackCount == tasks[i].isRewardType)
            {
                canJoinTask.Add(tasks[i].id);
            }
        }
        return canJoinTask;
    }

    private IList<int> GetTodayMyTaskID(IList<int> _CanjoinTaskIDList, bool _isNeedTaskList)
    {
        // Returns an empty list when there are fewer candidates than dailyTasksNumber. List mode
        // draws dailyTasksNumber distinct ids through GetDiffrentint, retrying on each -1; single
        // mode takes one random candidate.
        IList<int> list = new List<int>();
        //如果可参加任务数量少于每日最大任务数量3，那么不会添加seed近list，list直接为空、
        if (_CanjoinTaskIDList.Count >= dailyTasksNumber)
        {
            int seed = -1;
            if (_isNeedTaskList)
            {
                while (list.Count < dailyTasksNumber)
                {
                    seed = GetDiffrentint(list, _CanjoinTaskIDList);
                    if (seed != -1)
                    {
                        list.Add(seed);
                    }
                }
            }
            else
            {
                seed = UnityEngine.Random.Range(0, _CanjoinTaskIDList.Count - 1);
                seed = _CanjoinTaskIDList[seed];
                list.Add(seed);
            }
        }
        return list;
    }
    private void SetDailyTaskIDList(IList<JinxTask> tasks, bool _isNeedTaskList)
    {
        IList<int> CanjoinTaskIDList = GetCanjoinTaskIDList(tasks);
        IList<int> _MyList = GetTodayMyTaskID(CanjoinTaskIDList, _isNeedTaskList);
        
        IList<JinxTask> list = new List<JinxTask>();
        if (_MyList != null)
        {
            // Each chosen id gets progress 0, daily progress 0 (only if it already has an entry),
            // and its complete and reward flags removed, so a task repeated from an earlier day
            // starts over.
            for (int i = 0; i < _MyList.Count; i++)
            {
                list.Add(allTasksIdToTask[_MyList[i]]);
                SetTaskProgressCurrentCount(_MyList[i], 0);
                SetDailyTaskProgress(_MyList[i], 0);
                DeleteTaskIsComplete(_MyList[i]);
                DeleteTaskIsGetReward(_MyList[i]);
            }
            string arrayJson = LitJson.JsonMapper.ToJson(_MyList);
            PreviewLabs.SunnyPlayerPrefs.SetString(DAILY_TASK_LIST_KEY, arrayJson, false);
            // The list is saved even when empty, and the active map is rebuilt from it, which
            // drops all other registered tasks until they are added again.
            BuildCurrentActiveTasks();
        }

    }


    /**
    * 获取每日任务刷新次数
    */
    public int GetDailyTaskRefreshCount()
    {
        // Creates the entry with 0 on the first read, so later reads find it.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(DAILY_TASK_REFRESH_COUNT_KEY))
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(DAILY_TASK_REFRESH_COUNT_KEY, 0, false);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(DAILY_TASK_REFRESH_COUNT_KEY);
    }
    /**
    * 刷新并设置每日任务刷新次数
    * @param detal Short
    */
    private void SetDailyTaskRefreshCount(int detal)
    {
        // Stores the given value as it is; the caller decides whether that is a reset or an
        // increment.
        PreviewLabs.SunnyPlayerPrefs.SetInt(DAILY_TASK_REFRESH_COUNT_KEY, detal, false);
    }
    public int GetDailyTaskCompleteTimes()
    {
        // Counts how many of today's tasks carry the complete flag, or 0 when there is no saved
        // list. Each call to GetTodayDailyTasks can refresh the list in single-task mode, and this
        // method calls it twice.
        int result = 0;
        if (GetTodayDailyTasks() != null)
        {
            IList<JinxTask> list = GetTodayDailyTasks();
            for (int i = 0; i < list.Count; i++)
            {
                if (GetTaskIsComplete(list[i].id))
                {
                    result = result + 1;
                }
            }
            return result;
        }
        return result;

    }

    /**用于更新记录每日任务进度 并且设置是否完成 等字段 
     * Save daily task progress（ because CalculateTaskProgress' s flaw）
     * @param id Task's ID
     * @param currectDailyJinxTask Task object
     * @param count Count for culculate，剑影的基础字段，_Count是通过进度检测传过来的统计方法
     */
    void SaveDailyTaskProgress(int taskID, int _Count, JinxTask currectDailyJinxTask)
    {
        // Daily tasks keep their own progress under DAILY_TASK_PROGRESS_KEY, raised here in
        // addition to the shared progress that OnKPIChanged writes. The sum is clamped to the
        // target once it is reached: with target 10, stored 8 and _Count 5, the task is flagged
        // complete and 10 is stored; stored 3 with _Count 5 gives 8 and no flag.
        string DAILY_TASK_PROGRESS_KEY_S = DAILY_TASK_PROGRESS_KEY;
        string dailyTaskProgressKey = DAILY_TASK_PROGRESS_KEY_S + taskID;
        int count = GetDailyTaskTaskProgressCurrentCount(taskID);//获取已经获得次数
        count += _Count;
        if (count >= currectDailyJinxTask.targetCount)
        {
            SetTaskIsComplete(taskID, true);
            PreviewLabs.SunnyPlayerPrefs.SetInt(dailyTaskProgressKey, currectDailyJinxTask.targetCount, false);
        }
        else
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(dailyTaskProgressKey, count, false);
        }
    }
    /**用于设置每日任务进度（仅当已有记录时）
     * @param id Task's ID
     * @param _Count progress value
     */
    void SetDailyTaskProgress(int taskID, int _Count)
    {
        string DAILY_TASK_PROGRESS_KEY_S = DAILY_TASK_PROGRESS_KEY;
        string dailyTaskProgressKey = DAILY_TASK_PROGRESS_KEY_S + taskID;
        // Writes only an entry that already exists, so resetting a task that never had daily
        // progress creates nothing; GetDailyTaskTaskProgressCurrentCount then creates the entry at
        // 0 on its first read.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(dailyTaskProgressKey))
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(dailyTaskProgressKey, _Count, false);
            
        }
    }

    /**
    * Get daily task progress
    * @param id
    * @return total count
    */
    public int GetDailyTaskTaskProgressCurrentCount(int taskID)
    {
        string DAILY_TASK_PROGRESS_KEY_S = DAILY_TASK_PROGRESS_KEY;
        string dailyTaskProgressKey = DAILY_TASK_PROGRESS_KEY_S + taskID;
        // The first read creates the entry at 0.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(dailyTaskProgressKey))
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(dailyTaskProgressKey, 0, false);
            return 0;
        }
        else
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(dailyTaskProgressKey);
        }
    }
    public IList<JinxTask> GetNewLevelTask()
    {
        // The old draw is unregistered from currentActiveTasks first, so only the new level task
        // collects progress.
        if (currentLevelTasks != null && currentLevelTasks.Count > 0)
            UnActiveLevelTask();
        // The checkpoint index picks the level group, capped at the last group: index 7 with 3
        // groups uses group 2. With no level groups at all the capped index is -1 and the indexing
        // below throws.
        int classification = Player.sharedPlayer().ingamedatamanager.GetCurrentCheckPointIndex();
        if (classification > allLevelTasks.Count - 1)
        {
            classification = allLevelTasks.Count - 1;
        }

        currentLevelTasks = new List<JinxTask>();
        IList<JinxTask> tempCurrLevelTasks = new List<JinxTask>();
        int tempLvTaskIndex = 0;
        int checkIndex = -1;
        // Fever tasks are allowed when function "s000" is open, unless the default character's
        // level is below LevelGuideFeverLevel while isTestLaterFever is set.
        bool isOpenFeverTask = JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s000");
        //引导未完成时关闭fever任务
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level < JinxServiceFactory.SharedJinxServiceFactory().LevelGuideFeverLevel &&
            JinxServiceFactory.SharedJinxServiceFactory().isTestLaterFever)
            isOpenFeverTask = false;

        // Makes up to 50 random draws from the group. The first acceptable task ends the loop
        // because it breaks once one task is held, so at most one level task is chosen. With fever
        // tasks off, any task whose id in decimal starts with '9' is passed over (905 is skipped,
        // 1905 is not); if every draw hits such a task, the result is empty.
        for (int i = 0; i < 50; i++)
        {
            tempLvTaskIndex = UnityEngine.Random.Range(0, allLevelTasks[classification].Count);
            if (checkIndex != tempLvTaskIndex && !tempCurrLevelTasks.Contains(allLevelTasks[classification][tempLvTaskIndex]))
            {
                if (isOpenFeverTask)                                    //开启Fever开更新任务
                {
                    tempCurrLevelTasks.Add(allLevelTasks[classification][tempLvTaskIndex]);
                    checkIndex = tempLvTaskIndex;
                }
                else                                                    //关闭Fever开不更新任务
                {
                    if (!allLevelTasks[classification][tempLvTaskIndex].id.ToString().StartsWith("9"))
                    {
                        tempCurrLevelTasks.Add(allLevelTasks[classification][tempLvTaskIndex]);
                        checkIndex = tempLvTaskIndex;
                    }
                }
            }

            if (tempCurrLevelTasks.Count >= 1)
                break;
        }
        //FTE没开完时 不添加关卡任务
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s009") || Player.sharedPlayer().isGuide)
        {
            tempCurrLevelTasks.Clear();
        }
        // The chosen task's progress and flags are reset before it is registered, so a task drawn
        // again starts from 0.
        currentLevelTasks = tempCurrLevelTasks;
        ReSetTaskStatus(currentLevelTasks);
        ActiveLevelTask();

        return currentLevelTasks;
    }
    public IList<JinxTask> GetCurrentLevelTask()
    {
        // Draws lazily; while draws keep coming back empty, every call tries a fresh draw.
        if (currentLevelTasks == null || currentLevelTasks.Count == 0)
        {
            GetNewLevelTask();
        }
        return currentLevelTasks;
    }

    /// <summary>
    /// Removes each current level task from its target-type bucket but leaves currentLevelTasks
    /// itself unchanged; GetNewLevelTask replaces that list right after.
    /// </summary>
    private void UnActiveLevelTask()
    {
        for (int i = 0; i < currentLevelTasks.Count; i++)
        {
            ActualReduceUnactiveTask(currentLevelTasks[i]);
        }
    }
    private void ActiveLevelTask()
    {
        for (int i = 0; i < currentLevelTasks.Count; i++)
        {
            ActualAddActiveTask(currentLevelTasks[i]);
        }
    }

    public IList<JinxTask> GetBadgeTasks(int badgeLevel)
    {
        IList<JinxTask> tasks = new List<JinxTask>();
        // Maps a badge level to fixed positions in badgeTasks, which is in table order. Levels 0
        // and 1 both give the first badge task, 2 gives positions 1 and 2, 3 gives 3 to 5, 4 gives
        // 6 to 8, and any other level gives an empty list. Level 4 needs at least nine BADGE_TASK
        // rows or the indexing throws.
        if (badgeLevel == 0)
        {
            tasks.Add(allTasksIdToTask[badgeTasks[0].id]);
        }
        else if (badgeLevel == 1)
        {
            tasks.Add(allTasksIdToTask[badgeTasks[0].id]);
        }
        else if (badgeLevel == 2)
        {
            tasks.Add(allTasksIdToTask[badgeTasks[1].id]);
            tasks.Add(allTasksIdToTask[badgeTasks[2].id]);
        }
        else if (badgeLevel == 3)
        {
            tasks.Add(allTasksIdToTask[badgeTasks[3].id]);
            tasks.Add(allTasksIdToTask[badgeTasks[4].id]);
            tasks.Add(allTasksIdToTask[badgeTasks[5].id]);
        }
        else if (badgeLevel == 4)
        {
            tasks.Add(allTasksIdToTask[badgeTasks[6].id]);
            tasks.Add(allTasksIdToTask[badgeTasks[7].id]);
            tasks.Add(allTasksIdToTask[badgeTasks[8].id]);
        }
        return tasks;
    }
    //得到主菜单任务
    public JinxTask GetMainTasks()
    {
        // The saved main step is a position in mainTasks. A step equal to the count means every
        // main task is done and null is returned; a larger step throws
        // ArgumentOutOfRangeException.
        int id = GetMainTasksStep();
        
        if (id == mainTasks.Count)
        {
            return null;
        }
        else
        {
            return mainTasks[id];
        }
    }
    public JinxTask GetMainTaskWithStepId(int step)
    {
        // No range check; step must lie between 0 and mainTasks.Count - 1.
        return mainTasks[step];
    }
    public int GetMainTasksStep()
    {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MAIN_TASK_STEP_KEY))
        {
            PreviewLabs.SunnyPlayerPrefs.SetInt(MAIN_TASK_STEP_KEY, 0, false);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(MAIN_TASK_STEP_KEY);
    }
    public void SetMainTasksStep(int detal)
    {
        // Stores the step as given; GetMainTasks reads a value equal to mainTasks.Count as all
        // main tasks done.
        PreviewLabs.SunnyPlayerPrefs.SetInt(MAIN_TASK_STEP_KEY, detal,true);
    }
    public int GetTargetMainTaskStepById(int taskId)
    {
        // Linear search in table order; returns -1 when the id is not a main task.
        int tempStep = -1;
        for (int i = 0; i < mainTasks.Count; i++)
        {
            if (mainTasks[i].id == taskId)
            {
                tempStep = i;
                break;
            }
        }
        return tempStep;
    }
    /**
   * Build current Task set.
   */
    public void BuildCurrentActiveTasks()
    {
        // Starts a new map and registers only today's daily tasks that are not yet complete, so
        // completed daily tasks stop collecting progress. Everything registered earlier is
        // dropped, including the current level task, and GetCurrentLevelTask does not register
        // that task again while currentLevelTasks is non-empty.
        currentActiveTasks = new Dictionary<string, IList<JinxTask>>();
        if (GetTodayDailyTasks() != null)
        {
            IList<JinxTask> dailyTasks = GetTodayDailyTasks();
            for (int i = 0; i < dailyTasks.Count; i++)
            {
                if (!GetTaskIsComplete(dailyTasks[i].id))
                {
                    ActualAddActiveTask(allTasksIdToTask[dailyTasks[i].id]);
                }
            }
        }
    }

    //========================================================事件里程碑==========================
    public void AddEventMilestoneTask(JinxTask addJinxTask)
    {
        // There is no duplicate check: adding the same task twice files it twice, and OnKPIChanged
        // then counts each report for it twice.
        ActualAddActiveTask(addJinxTask);
    }

    /// <summary>
    /// 移除进度奖励任务
    /// </summary>
    public void ReduceEventMilestoneTask()
    {
        // Removal waits until each bucket has been scanned, because changing a List during foreach
        // throws InvalidOperationException. Buckets left empty stay in the map, where OnKPIChanged
        // simply loops over nothing.
        foreach (string targetType in currentActiveTasks.Keys)
        {
            List<JinxTask> removeTask = new List<JinxTask>();
            foreach (JinxTask task in currentActiveTasks[targetType])
            {
                if (task.JinxTaskType == JinxTaskType.EVENT_PROCESS_TASK)
                {
                    removeTask.Add(task);
                }
            }
            foreach (JinxTask task in removeTask)
            {
                currentActiveTasks[targetType].Remove(task);
            }
        }
    }

    private bool IsOwningTask(JinxTask jinxTask)
    {
        // True for seven target types: card upgrade, complete task, get badge, card evolution, and
        // prop, tail and pet upgrade.
        return jinxTask.targetType == TARGET_TYPE_CARD_UPGREDE || jinxTask.targetType == TARGET_TYPE_COMPLETE_TASK ||
            jinxTask.targetType == TARGET_TYPE_GET_BADGE || jinxTask.targetType == TARGET_TYPE_CARD_EVOLUTION || jinxTask.targetType == TARGET_TYPE_PROP_UPGRADE
            || jinxTask.targetType == TARGET_TYPE_TAIL_UPGRADE || jinxTask.targetType == TARGET_TYPE_PET_UPGRADE;
    }
    private void ActualAddActiveTask(JinxTask jinxTask)
    {
        // Achievement progress is created at 0 only if it is missing, so a re-registered
        // achievement keeps its saved progress; other kinds leave their progress untouched here.
        if (jinxTask.JinxTaskType == JinxTaskType.ACHIEVEMENT_TASK)
        {
            if (!PreviewLabs.SunnyPlayerPrefs.HasKey(TASK_PROGRESS_KEY + jinxTask.id))
                SetTaskProgressCurrentCount(jinxTask.id, 0);
        }
        IList<JinxTask> taskList;
        // Buckets are made on demand, one per target type.
        if (!currentActiveTasks.TryGetValue(jinxTask.targetType, out taskList))
        {

            taskList = new List<JinxTask>();
            currentActiveTasks.Add(jinxTask.targetType, taskList);
        }
        taskList.Add(jinxTask);
    }

    //从targetType集合中移除该任务
    private void ActualReduceUnactiveTask(JinxTask reduceJinxTask)
    {
        // Removes one matching entry from the bucket of the task's own target type; a null task,
        // or a task with no bucket, is ignored.
        if (reduceJinxTask != null)
        {
            IList<JinxTask> taskList;
            if (currentActiveTasks.TryGetValue(reduceJinxTask.targetType, out taskList))
                taskList.Remove(reduceJinxTask);
        }
    }

    public void AddActiveTask(IList<int> AddTasksIdList)
    {
        // Each id is looked up in the table, so an unknown id throws and stops the loop with the
        // earlier ids already added.
        for (int i = 0; i < AddTasksIdList.Count; i++)
        {
            JinxTask task = allTasksIdToTask[AddTasksIdList[i]];
            ActualAddActiveTask(task);
        }
    }
    public void AddSkillActiveTask(List<int> skilltasksid)
    {
        // Clears every active SKILL_TASK before the new ids are added. Walking each bucket
        // backwards keeps the indexes valid as entries are removed, and only the lists change, not
        // the key collection being enumerated.
        foreach (string targetType in currentActiveTasks.Keys)
        {
            for (int i = currentActiveTasks[targetType].Count - 1; i >= 0; i--)
            {
                if (currentActiveTasks[targetType][i].JinxTaskType == JinxTaskType.SKILL_TASK)
                {
                    ActualReduceUnactiveTask(currentActiveTasks[targetType][i]);
                }
            }
        }
        AddActiveTask(skilltasksid);
    }

    /// <summary>
    /// 移除技能任务
    /// </summary>
    public void RemoveSkillTaskWithId(int taskid)
    {
        // Removes the first active task with this id, whatever its kind, and returns; a task filed
        // twice keeps its second copy.
        foreach (string targetType in currentActiveTasks.Keys)
        {
            for (int i = currentActiveTasks[targetType].Count - 1; i >= 0; i--)
            {
                if (currentActiveTasks[targetType][i].id == taskid)
                {
                    ActualReduceUnactiveTask(currentActiveTasks[targetType][i]);
                    return;
                }
            }
        }
    }

    public void ReduceUnactiveTask(IList<int> ReduceTasksIdList)
    {
        // For each id, searches only the bucket of that task's target type and removes the first
        // entry with a matching id. Ids with no bucket are skipped, and ids not in the table
        // throw.
        for (int i = 0; i < ReduceTasksIdList.Count; i++)
        {
            IList<JinxTask> taskList = null;
            currentActiveTasks.TryGetValue(allTasksIdToTask[ReduceTasksIdList[i]].targetType, out taskList);
            if (taskList != null)
            {
                for (int j = 0; j < taskList.Count; j++)
                {
                    if (taskList[j].id == ReduceTasksIdList[i])
                    {
                        ActualReduceUnactiveTask(taskList[j]);
                        break;
                    }
                }
            }
        }
    }
    public void ResetDisposableTasks()
    {
        // Zeroes the shared progress of active one-time tasks that are not yet complete, but only
        // for the LEVEL_TASK and DEFAULT kinds; completed tasks keep their values and flags.
        foreach (KeyValuePair<string, IList<JinxTask>> overallTask in currentActiveTasks)
        {
            foreach (JinxTask jinxtask in overallTask.Value)
            {
                if (jinxtask.isDisposable
                    && !GetTaskIsComplete(jinxtask.id))
                {
                    if (jinxtask.JinxTaskType == JinxTaskType.LEVEL_TASK || jinxtask.JinxTaskType == JinxTaskType.DEFAULT)
                        SetTaskProgressCurrentCount(jinxtask.id, 0);
                }
            }
        }
    }
    //2016-03-25 deal game problem 不通关也会增加任务进度
    public void ResetOneTimeConditionTask()
    {
        // Zeroes the shared progress of the three listed ids while they are in currentActiveTasks;
        // their completion flags are left alone.
        foreach (KeyValuePair<string, IList<JinxTask>> overallTask in currentActiveTasks)
        {
            foreach (JinxTask jinxtask in overallTask.Value)
            {
                if (jinxtask.id == 1008 ||
                       jinxtask.id == 1009 ||
                       jinxtask.id == 1012)
                {

                    SetTaskProgressCurrentCount(jinxtask.id, 0);

                }
            }
        }
    }

    /// <summary>
    /// 判断任务的类型
    /// </summary>
    /// <returns>The task icon by type.</returns>
    /// <param name="TargetType">Target type.</param>
    public string GetTaskIconByType(string TargetType)
    {
        // Returns an icon sprite name for a target type. The literals "41", "35" and "32" equal
        // TARGET_TYPE_KILL_ANY, TARGET_TYPE_KILL_N and TARGET_TYPE_COMBO_KILL_F, so changing those
        // fields does not change this branch. Types not listed fall through to "Score".
        if (TargetType == TARGET_TYPE_PERFECT_ATTACK)
        {
            return "Player_Icon_Renwu_Perfect";
        }
        else if (TargetType.Equals("41") || TargetType.Equals("35") || TargetType.Equals("32"))
        {
            return "Player_Icon_Renwu_Monster";
        }
        else if (TargetType == TARGET_TYPE_TOTAL_SCORE)
        {
            return "Player_Icon_Jiangbei_Big";
        }
        else if (TargetType == TARGET_TYPE_TOTAL_COMBO || TargetType == TARGET_TYPE_HIGHEST_COMBO)
        {
            return "Player_Icon_Renwu_Combo";
        }
        else if (TargetType == TARGET_TYPE_ARRIVE_CHECK_POIONT)
        {
            return "SavePoint";
        }
        else
        {
            return "Score";
        }
    }

    // 获取当前总连击数
    public int GetCurrentGameTotalCount()
    {
        // Reads through the hashed property, so it throws if the value was changed without the
        // setter.
        return currentGameTotalCount;
    }
    // 增加当前总连击数
    public void AddCurrentGameTotalCount(int _count)
    {
        // The += reads the value, checking its hash, and writes back through the setter, which
        // refreshes the hash; OnKPIChanged calls this at most once per report.
        currentGameTotalCount += _count;
    }
    // 获取Rank本次投入积分
    public int GetCurrentGameRankTypeTotalCount()
    {
        return currentGameRankTypeTotalCount;
    }
    // 增加Rank本次投入积分
    public void AddCurrentGameRankTypeTotalCount(int _count)
    {
        // Works like AddCurrentGameTotalCount; OnKPIChanged raises this count only when the
        // reported type is the event's rank_type.
        currentGameRankTypeTotalCount += _count;
    }
    /**
     * This is important source of task progress.
     * @param targetType KPI list string
     * @param amount KPI time
     */
    public void OnKPIChanged(string targetType, int amount = 1)
    {
        IList<JinxTask> taskList;
        // Only tasks filed under this exact target type are touched; an unregistered type returns
        // at once.
        if (!currentActiveTasks.TryGetValue(targetType, out taskList))
        {

            return;
        }
        // Equals 3, with bits 0 and 1 set. A task counts only if its targetMode shares one of
        // these bits: mode 2 gives 3 & 2 = 2 and counts, while mode 4 gives 0 and is skipped.
        int curTargetMode = 1 << 0 | 1 << 1;//1, pow(2,i)按位与==>return pow(2,j) (i==j), else return 0.  if(ret > 0) sucess else fail
        int mul = 1;
        // These flags make the multiplier and the two counter additions happen once per call,
        // however many event tasks share the target type.
        bool tempBool = false, tempBool2 = false, tempBool3 = false;
        for (int i = 0; i < taskList.Count; i++)
        {
            // No task gains progress while function "s009" is not open.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s009"))
            {
                //指引完成后会将每日任务添加
                if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10200))
                {
                    // After guide id 10200 has occurred, a daily task that is also in today's list
                    // gets its separate daily progress raised. This runs before the event-mode
                    // check below, so it still happens when event mode then skips the task.
                    if (taskList[i].JinxTaskType == JinxTaskType.DAILY_TASK && GetTodayDailyTasks() != null)
                    {

                        IList<JinxTask> dailyTaskList = GetTodayDailyTasks();
                        for (int e = 0; e < dailyTaskList.Count; e++)
                        {
                            if (taskList[i].id == dailyTaskList[e].id)
                            {
                                SaveDailyTaskProgress(taskList[i].id, amount, taskList[i]);
                            }
                        }
                    }
                }
                // In event mode only EVENT_PROCESS_TASK entries go on. The first one multiplies
                // amount by GetAddtionMutiple and adds the result once to the game total, and once
                // to the rank total when targetType is the event's rank_type: amount 2 with a
                // multiple of 3 adds 6. Tasks later in the list, daily ones included, see the
                // multiplied amount.
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
                {
                    if (taskList[i].JinxTaskType != JinxTaskType.EVENT_PROCESS_TASK)
                        continue;

                    if (!tempBool3)
                    {
                        mul = Player.sharedPlayer().GetAddtionMutiple();
                        amount = amount * mul;
                        tempBool3 = true;
                    }

                    if (!tempBool)
                    {

                        this.AddCurrentGameTotalCount(amount);
                        tempBool = true;
                    }
                    if (targetType == JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().rank_type)
                    {
                        if (!tempBool2)
                        {
                            this.AddCurrentGameRankTypeTotalCount(amount);
                            tempBool2 = true;
                        }
                    }
                }
                else
                {
                    // Outside event mode, event tasks are skipped.
                    if (taskList[i].JinxTaskType == JinxTaskType.EVENT_PROCESS_TASK)
                        continue;
                }
                // Skill, achievement and event tasks keep counting after completion; other kinds
                // stop once their complete flag is set.
                if (!GetTaskIsComplete(taskList[i].id)
                    || taskList[i].JinxTaskType == JinxTaskType.SKILL_TASK
                    || taskList[i].JinxTaskType == JinxTaskType.ACHIEVEMENT_TASK
                    || taskList[i].JinxTaskType == JinxTaskType.EVENT_PROCESS_TASK
                    )
                {
                    if ((curTargetMode & taskList[i].targetMode) > 0)
                    {
                        int current_count = GetTaskProgressCurrentCount(taskList[i].id);
                        // For the highest-combo, highest-score and highest-tollgate types the
                        // saved progress is ignored, so amount is treated as the whole new value
                        // rather than an increment. With target 50, an amount of 40 stores 40, and
                        // a later amount of 30 stores 30.
                        if (targetType == TARGET_TYPE_HIGHEST_COMBO ||
                            targetType == TARGET_TYPE_HIGHEST_SCORE ||
                            targetType == TARGET_TYPE_HIGHEST_TOLLGATE)
                        {
                            current_count = 0;
                        }

                        // On reaching the target, achievement and event tasks store the full sum,
                        // which can exceed targetCount, while other kinds are clamped to it; the
                        // task is then flagged complete.
                        if (amount + current_count >= taskList[i].targetCount)
                        {
                            if (taskList[i].JinxTaskType == JinxTaskType.ACHIEVEMENT_TASK ||
                                taskList[i].JinxTaskType == JinxTaskType.EVENT_PROCESS_TASK)
                            {
                                SetTaskProgressCurrentCount(taskList[i].id, amount + current_count);
                            }
                            else
                            {
                                SetTaskProgressCurrentCount(taskList[i].id, taskList[i].targetCount);
                            }
                            SetTaskIsComplete(taskList[i].id,true,false);
                            JinxTaskType tasktype = taskList[i].JinxTaskType;
                            // Level and event tasks post JINX_INGAME_LEVEL_TASK_REFRESH on
                            // completion, and also on each partial step in the branch below.
                            if (tasktype == JinxTaskType.LEVEL_TASK || tasktype == JinxTaskType.EVENT_PROCESS_TASK)
                            {
                                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_LEVEL_TASK_REFRESH);
                            }
                            if (tasktype == JinxTaskType.SKILL_TASK)
                            {
                                // A skill task goes back to 0 and not complete right after
                                // finishing, so it can finish again. With target 5, progress 4 and
                                // amount 1, it stores 5 and is flagged complete, then returns to 0
                                // and false.
                                SetTaskProgressCurrentCount(taskList[i].id, 0);
                                SetTaskIsComplete(taskList[i].id, false,false);
                            }
                        }
                        else {
                            // Below the target, the sum is stored as it is.
                            SetTaskProgressCurrentCount(taskList[i].id, amount + current_count);
                            JinxTaskType tasktype = taskList[i].JinxTaskType;
                            if (tasktype == JinxTaskType.LEVEL_TASK || tasktype == JinxTaskType.EVENT_PROCESS_TASK)
                            {
                                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_LEVEL_TASK_REFRESH);
                            }
                        }
                    }
                }
            }
        }
    }

    public void setCurrectId(int id)
    {
        // The id is stored without any check against the table.
        currectTaskId = id;
    }

    public int CurrectId()
    {
        return currectTaskId;
    }

    public int CurrectIdiscomepletOrNot()
    {
        // Returns 1 when the stored current id is flagged complete and 0 otherwise, including when
        // no id has been set and the field is still 0.
        if (GetTaskIsComplete(currectTaskId))
            return 1;
        else
            return 0;
    }


}
