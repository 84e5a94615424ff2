/*
 * Drives the in-game task panel. It picks the current task: either the first uncompleted step of
 * an active event or the first level task. It then shows that task's description, a reward icon or
 * pooled 3D reward model, and a progress bar. Each refresh reads progress from the task service,
 * clamps it to the target and flashes a "+N" counter; on completion it either pays the reward
 * (normal mode) or uploads event progress and moves to the next event step. eventModeStatus is
 * fixed on the first lookup and steers every later branch, and the panel's GameObject name carries
 * the shown task id between refreshes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using DG.Tweening;
using BrireRel;

public class LevelTaskPageControllerNew : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of the slide-out tween started by HideTaskPanel.
    /// </summary>
    private float moveTime = 0.125f;
    /// <summary>
    /// Gates RefreshTaskPanel. It is set false once completion is handled or while the hide tween
    /// runs, and set true again when the panel is shown or the tween ends, so a completed task is
    /// not handled twice in between.
    /// </summary>
    private bool panelCanRefresh = true;
    /// <summary>
    /// Only GetCurrentLevelTask assigns this, and only while it is still -1, so the mode stays
    /// fixed for the life of the component.
    /// </summary>
    private int eventModeStatus = -1; //-1为未初始化|0事件任务标签|1普通任务标签
    /// <summary>
    /// Number shown in the "+N" label. It starts at 1 and is multiplied once by the event addition
    /// sum when the event bonus is not "0"; for example, a sum of 3 shows "+3".
    /// </summary>
    private int showcount = 1;
    public static bool WuJinHasTask = false;
    private JinxTask _currentLevelJinxTask;//当前唯一关卡任务
    /// <summary>
    /// Set when GetCurrentLevelTask reaches the final event step; nothing in this class clears it.
    /// </summary>
    private bool islastTask = false;//是否是最后一战

    /// <summary>
    /// One-based index of the event step chosen by GetCurrentLevelTask, shown as the target text.
    /// </summary>
    private int eventlevel;


    //事件内可能存在倍率
    private int eventAdditionSum;
    /// <summary>
    /// Set when the final event step completes; after that IngameTaskRefresh returns at once.
    /// </summary>
    private bool EventlastTaskComplete = false;

    /// <summary>
    /// Reward models taken from the object pool; InGameTaskShow returns both to the pool before
    /// building the next task's visuals.
    /// </summary>
    GameObject equipPart_Obj;
    GameObject weaponPart_Obj;
    GameObject nullObj;

    private JinxTask currentLevelJinxTask
    {
        get { return _currentLevelJinxTask; }
        set {_currentLevelJinxTask = value; }
    }

    IList<JinxTask> tasks;

    //可选图片
    [SerializeField]
    private UISprite SprSuccessRewardTypeICON;
    [SerializeField]
    private UISprite SprTaskInfoRewardTypeICON;

    //label地址
    [SerializeField]//任务情况
    private UILabel LabTaskInfoRewardCount;
    [SerializeField]//成功获取标志
    private GameObject GobjSuccessBiaoZhi;
    [SerializeField]//成功获取奖励界面
    private GameObject GobSuccessGetRewardInfo;
    [SerializeField]
    private GameObject GobjLevelTaskInfo;
    [SerializeField]//增加的数量
    private GameObject GobjAddCountInfo;
    [SerializeField]
    private UILabel LabAddJinDuCount;
    [SerializeField]
    private UILabel LabTaskDec;
    [SerializeField] private UILabel LabEventTaskTargetDec;//文字 当前目标
    [SerializeField]
    private Transform GobjEvetnTaskRewardModelParent;
    [SerializeField]
    private UILabel LabJinduCount;
    [SerializeField]
    private UISlider SliderJinDu;


    /// <summary>
    /// Event info cached by GetCurrentLevelTask in event mode and passed to UpdateNewEventProcess
    /// when a step completes.
    /// </summary>
    JinxEventInfo _curejinxEventInfo;
    /// <summary>
    /// Panel's local position captured in Awake, before anything moves it, and restored by
    /// PauseMoveReturn.
    /// </summary>
    Vector3 ActiveTraslocal;
    /// <summary>
    /// While true, ReFreshTaskINOUT skips showing the task, so a delayed show cannot pull the panel
    /// back from its pause offset.
    /// </summary>
    bool InPauseMove=false;

    /// <summary>
    /// Looked up through the factory on every access rather than cached.
    /// </summary>
    AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    /// <summary>
    /// Hides both panels before any task is shown, records the panel's home position, and
    /// subscribes to the task and pause notifications. The position must be read here, because
    /// InGameTaskShow later moves the panel to the origin.
    /// </summary>
    void Awake()
    {
        nullObj = new GameObject();
        GobjLevelTaskInfo.gameObject.SetActive(false);
        GobSuccessGetRewardInfo.gameObject.SetActive(false);
        ActiveTraslocal = GobjLevelTaskInfo.transform.localPosition;

        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_INGAME_NEW_LEVEL_TASK_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_INGAME_NEW_LEVEL_TASK_SHOW_DELAY);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_INGAME_TASK_PAGE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_INGAME_LEVEL_TASK_REFRESH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE_RE);

        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, (bool isPause) => { }); ;
    }
    /// <summary>
    /// In event mode this re-resolves and re-shows the current step; in normal mode it only
    /// reactivates the panel and allows refreshes again.
    /// </summary>
    void ShowInGameTaskPage()
    {
        if (eventModeStatus == 0)
        {
            ShowInGameNewLevelTask();
        }
        else
        {
            GobjLevelTaskInfo.SetActive(true);
            panelCanRefresh = true;
        }
    }
    void HideInGameTaskPage()
    {
        GobjLevelTaskInfo.SetActive(false);
    }


    /// <summary>
    /// Returns early unless the game has started and a task is selected. It then fills in the
    /// description, picks the reward visual from the task type and reward id, resets the panel to
    /// the origin, refreshes progress and registers the task id as current. Only rewards[0] is read
    /// here, so the task needs at least one reward.
    /// </summary>
    void InGameTaskShow(int taskId, bool isShowReward = false)
    {
        if (!Player.sharedPlayer().isStarted || _currentLevelJinxTask == null || (islastTask && eventModeStatus != 0))
        {
            return;
        }
        // In event mode, a final step that is already complete is not shown again.
        if (islastTask&&TaskService.SharedTaskService.GetTaskIsComplete(taskId)&&eventModeStatus==0)
        {
            return;
        }
        panelCanRefresh = true;
        mAudioService.PlaytAudio("SFX_TaskIn", 0.6f);
        // Returning the previous models first keeps earlier tasks' rewards from staying under the
        // reward parent.
        RecycleWeaponGameobj();
        RecycleEquipPartGameobj();
        LabTaskDec.text = _currentLevelJinxTask.disc;
        if (eventModeStatus == 0)
        {
            LabEventTaskTargetDec.text = eventlevel.ToString();
            LabEventTaskTargetDec.gameObject.SetActive(true);
        }
        else
        {
            LabEventTaskTargetDec.gameObject.SetActive(false);
        }
        // Level tasks show a flat currency icon and count; every other task type shows a model or
        // an atlas icon.
        if (_currentLevelJinxTask.JinxTaskType == JinxTaskType.LEVEL_TASK)
        {
            if (_currentLevelJinxTask.rewards[0].rewardType == "q000")
            {
                SprSuccessRewardTypeICON.spriteName = "Player_Icon_Coins_Big";
            }
            else if (_currentLevelJinxTask.rewards[0].rewardType == "q001")
            {
                SprSuccessRewardTypeICON.spriteName = "Player_Icon_Gems_Big";
                SprSuccessRewardTypeICON.alpha = 1;
            }
            // The second element of the array returned by GetRewardInfo is used as the sprite
            // name.
            SprTaskInfoRewardTypeICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetRewardInfo(_currentLevelJinxTask.rewards[0].rewardType)[1];
            LabTaskInfoRewardCount.text = _currentLevelJinxTask.rewards[0].rewardCount.ToString();
            LabTaskInfoRewardCount.gameObject.SetActive(true);
            GobjSuccessBiaoZhi.gameObject.SetActive(false);
        }
        else
        {
            SprTaskInfoRewardTypeICON.enabled=false;
            LabTaskInfoRewardCount.gameObject.SetActive(false);
            // The first character of the reward id decides the visual. w/W loads a weapon model
            // from ZuoLuo data keyed by the numeric remainder, e/E loads an equipment part at its
            // configured placement, h/H loads a part with a fixed transform, and anything else
            // uses an atlas sprite.
            if (_currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "w" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "W" ||
                _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "e" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "E" ||
                _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "h" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "H")
            {
                if (_currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "w" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "W")
                {
                    // Example: "w105" gives Substring(1, 3) = "105", which parses to 105;
                    // int.Parse throws if the remainder is not all digits.
                    int weaponLocUniqueId = int.Parse(_currentLevelJinxTask.rewards[0].rewardType.Substring(1, _currentLevelJinxTask.rewards[0].rewardType.Length - 1));
                  ZuoLuoData zuoLuoData= JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponLocUniqueId);
                  // The pool hands the object to a callback, so the fields below are assigned only
                  // when the callback runs.
                  ObjectPool.DefaultObjectPool.GetObjectFromPool(zuoLuoData.PartPrefabPath, (GameObject gameobject) =>
                    {
                        weaponPart_Obj = gameobject;
                        SprTaskInfoRewardTypeICON.enabled = false;
                        LabTaskInfoRewardCount.gameObject.SetActive(false);
                        weaponPart_Obj.transform.parent = GobjEvetnTaskRewardModelParent;
                        // The model stays inactive while it is reparented and transformed, and is
                        // activated only after its layer is set.
                        weaponPart_Obj.SetActive(false);
                        if (zuoLuoData.Locate != null)
                        {
                            // The configured x and y are used, but z is always set to -100.
                            weaponPart_Obj.transform.localPosition = new Vector3(zuoLuoData.Locate.IconPocation.x, zuoLuoData.Locate.IconPocation.y, -100);
                            weaponPart_Obj.transform.localEulerAngles = zuoLuoData.Locate.IconAngles;
                        }
                        else
                        {
                            Debug.LogError("没有配置武器ID=={dbWeapon.locUniqueId}的WeaponLocate配置");
                        }

                        // Weapon models get a fixed scale of 130, unlike equipment parts, which
                        // use their configured scale.
                        weaponPart_Obj.transform.localScale = new Vector3(130, 130, 130);
                        weaponPart_Obj.layer = 8;
                        // Layer 8 is applied to the root and every child so the whole model
                        // renders on the same layer.
                        NGUITools.SetChildLayer(weaponPart_Obj.transform, 8);
                        weaponPart_Obj.SetActive(true);
                        // Particle emission and Animation components are switched off so the model
                        // sits still in the panel.
                        CloseALLParticle(weaponPart_Obj);
                        CloseALLAnimation(weaponPart_Obj);
                    });
                }
                else if (_currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "e" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "E")
                {
                  IPartData equip=  JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_currentLevelJinxTask.rewards[0].rewardType);
                  ObjectPool.DefaultObjectPool.GetObjectFromPool(equip.PartPrefabPath, (GameObject gameobject) =>
                    {
                        equipPart_Obj = gameobject;
                        equipPart_Obj.transform.parent = GobjEvetnTaskRewardModelParent;
                        equipPart_Obj.SetActive(false);
                        equipPart_Obj.transform.localPosition = equip.Locate.IconPocation;
                        equipPart_Obj.transform.localEulerAngles = equip.Locate.IconAngles;
                        // The configured scale is reduced to 65%; for example, (2, 2, 2) becomes
                        // (1.3, 1.3, 1.3).
                        equipPart_Obj.transform.localScale = equip.Locate.IconScale * 0.65f;
                        equipPart_Obj.layer = 8;
                        NGUITools.SetChildLayer(equipPart_Obj.transform, 8);
                        equipPart_Obj.SetActive(true);
                    });
                }
                else if (_currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "h" || _currentLevelJinxTask.rewards[0].rewardType.Substring(0, 1) == "H")
                {
                    IPartData weapon = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_currentLevelJinxTask.rewards[0].rewardType);
                    ObjectPool.DefaultObjectPool.GetObjectFromPool(weapon.PartPrefabPath, (GameObject gameobject) =>
                      {
                          equipPart_Obj = gameobject;
                          equipPart_Obj.transform.parent = GobjEvetnTaskRewardModelParent;
                          equipPart_Obj.SetActive(false);
                          // h/H models ignore placement config and always use this position, angle
                          // and a scale of 2.
                          equipPart_Obj.transform.localPosition = new Vector3(0, 1, -30);
                          equipPart_Obj.transform.localEulerAngles = new Vector3(0, 30, 0);
                          equipPart_Obj.transform.localScale = Vector3.one * 2;
                          equipPart_Obj.layer = 8;
                          NGUITools.SetChildLayer(equipPart_Obj.transform, 8);
                          equipPart_Obj.SetActive(true);
                      });
                }                
            }
            else
            {
                // Any other reward id is used directly as the atlas sprite name on both the info
                // icon and the success icon.
                SprTaskInfoRewardTypeICON.enabled = true;
                LabTaskInfoRewardCount.gameObject.SetActive(true);
                SprTaskInfoRewardTypeICON.spriteName_UIAtlas(_currentLevelJinxTask.rewards[0].rewardType);
                SprSuccessRewardTypeICON.enabled=true;
                SprSuccessRewardTypeICON.spriteName_UIAtlas(_currentLevelJinxTask.rewards[0].rewardType);
                LabTaskInfoRewardCount.text = _currentLevelJinxTask.rewards[0].rewardCount.ToString();
                // This tests the string form of the reward object itself, not its rewardType
                // field.
                if (!_currentLevelJinxTask.rewards[0].ToString().StartsWith("a"))
                {
                    SprSuccessRewardTypeICON.alpha = 1;
                }

            }
        }
        // The panel is placed at the local origin before activation, which also undoes any -2000
        // depth offset.
        GobjLevelTaskInfo.transform.localPosition = Vector3.zero;
        GobjLevelTaskInfo.gameObject.SetActive(true);
        // RefreshTaskPanel writes taskId into the panel name, and IngameTaskRefresh parses that
        // name later.
        RefreshTaskPanel(GobjLevelTaskInfo, taskId);
        TaskService.SharedTaskService.setCurrectId(taskId);
        // The guide step runs only when guide 7 has not occurred yet, function "s009" is open and
        // the last level is not the tutorial; it is then set as the current guide and banned from
        // occurring again.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(7) &&
         JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s009") &&
         JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetLastLevel() != "lv_Tutorial_01")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(7);
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(7, true);
           JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("DoNotPremisson", InputType.SLICE);
            // Unity time runs at normal speed while the player's own clock scale drops to
            // 0.000001, so anything driven by that clock advances a millionth as fast.
            Time.timeScale = 1f;
            Player.sharedPlayer().clockScale = 0.000001f;
            // Both panels keep their x and y but are pushed to z -2000.
            GobjLevelTaskInfo.transform.localPosition = new Vector3(GobjLevelTaskInfo.transform.localPosition.x, GobjLevelTaskInfo.transform.localPosition.y, -2000);
            GobSuccessGetRewardInfo.transform.localPosition = new Vector3(GobSuccessGetRewardInfo.transform.localPosition.x, GobSuccessGetRewardInfo.transform.localPosition.y, -2000);
            FlurryStatisticsGame.Guide_CompleteLevelTask();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.GUIDE_SHOW_TASK_GUANGQUAN);
        }
    }

    /// <summary>
    /// Reads progress, updates the labels and slider, and handles completion. It does nothing while
    /// panelCanRefresh is false.
    /// </summary>
    void RefreshTaskPanel(GameObject panel, int taskId)
    {
        if (!panelCanRefresh)
        {
            return;
        }
        panel.name = taskId.ToString();
        int jingdu = TaskService.SharedTaskService.GetTaskProgressCurrentCount(_currentLevelJinxTask.id);
        // Progress is clamped to the target; for example, 12 of 10 shows "10 / 10" and a full
        // slider.
        if (jingdu > _currentLevelJinxTask.targetCount)
        {
            jingdu = _currentLevelJinxTask.targetCount;
        }
        LabAddJinDuCount.text = "+" + showcount;
        // The NGUI colour tag [B9E1FF] colours the "/ target" part of the label.
        LabJinduCount.text = jingdu + "[B9E1FF] / " + _currentLevelJinxTask.targetCount;      

        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() == GAMEPLAYMODE.JINXEVENT) {
            GameBattleManager.instance.RefreshSaiShiPaiMingUI();
        }

        // Zero progress only hides the counter. Any other value restarts the 1.5 s hide timer, so
        // repeated gains keep "+N" visible until 1.5 s after the last one.
        if (jingdu == 0)
        {
            StopCoroutine("DelyHideAmount");
            HideAmount();
        }
        else
        {
            StopCoroutine("DelyHideAmount");
            HideAmount();
            ShowAmount();
            StartCoroutine("DelyHideAmount");
        }

        SliderJinDu.value = (float)(jingdu) / _currentLevelJinxTask.targetCount;
        if (TaskService.SharedTaskService.GetTaskIsComplete(taskId))
        {
            //判断任务完成情况
            FlurryStatisticsGame.Game_Get_Task_info();
            // During fever, completion is left unhandled and panelCanRefresh stays true, so a
            // later refresh handles it.
            if (Player.sharedPlayer().isFever)
            {
                return;
            }
            panelCanRefresh = false;
            if (eventModeStatus == 0)
            {
                TryGetReWard_EventMod(taskId);
            }
            else
            {
                TryGetReWard_NormalMod(taskId);
            }
        }

    }

    /// <summary>
    /// Runs only for a completed level task whose reward has not been collected. It then pays every
    /// reward entry, not just the first.
    /// </summary>
    void TryGetReWard_NormalMod(int taskId)
    {
        JinxTask taskData = _currentLevelJinxTask;
        string rewardSpriteName = "Player_Icon_Coins_Big";
        if (TaskService.SharedTaskService.GetTaskIsComplete(taskId) &&
    TaskService.SharedTaskService.GetTaskIsGetReward(taskId) == false && taskData.JinxTaskType == JinxTaskType.LEVEL_TASK)
        {
            // The loop index walks reward entries. q000 credits coins and task-trophy coins, q001
            // credits diamonds and task-trophy diamonds, and other types are skipped;
            // rewardSpriteName ends up matching the last currency paid.
            for (int level = 0; level < taskData.rewards.Count; level++)
            {
                if (taskData.rewards[level].rewardType == "q000")
                {
                    Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainCoin(taskData.rewards[level].rewardCount);
                    Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainTaskTrophyCoin(taskData.rewards[level].rewardCount);
                    rewardSpriteName = "Player_Icon_Coins_Big";
                }
                else if (taskData.rewards[level].rewardType == "q001")
                {
                    Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainDiamond(taskData.rewards[level].rewardCount);
                    rewardSpriteName = "Player_Icon_Gems_Big";
                    Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.FromTaskTrophyDiamond += _currentLevelJinxTask.rewards[level].rewardCount;
                }
            }

            // Marking the reward as collected makes the GetTaskIsGetReward check above refuse a
            // second payout.
            TaskService.SharedTaskService.SetTaskIsGetReward(taskData.id, true);
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FINISH_LEVEL_TASK);
            if (TaskService.SharedTaskService.GetTaskIsComplete(taskData.id))
            {
                SprTaskInfoRewardTypeICON.spriteName = rewardSpriteName;
                GobjSuccessBiaoZhi.SetActive(true);
                // The success popup uses the type of rewards[0], even if the loop set the sprite
                // from a later entry.
                ShowTaskSuccessGetReward(taskData.rewards[0].rewardType);
            }
        }
    }
    /// <summary>
    /// Handles a completed event-process step: shows the success mark, uploads event progress when
    /// event info is cached, and plays the completion sound.
    /// </summary>
    void TryGetReWard_EventMod(int taskId)
    {
        JinxTask taskData = _currentLevelJinxTask;
        if (TaskService.SharedTaskService.GetTaskIsComplete(taskId) && 
            taskData.JinxTaskType == JinxTaskType.EVENT_PROCESS_TASK && TaskService.SharedTaskService.GetTaskIsComplete(taskData.id) )
        {
            GobjSuccessBiaoZhi.SetActive(true);
            if(_curejinxEventInfo!=null)
                UpdateNewEventProcess(_curejinxEventInfo,taskId);
            mAudioService.PlaytAudio("SFX_TaskComplete");
            // A non-final step hides the panel after 2.5 s and then shows the next step; the final
            // step instead sets the flag that stops further refreshes.
            if (!islastTask)
            {
                StartCoroutine("WaitFxAndHidePanel");
            }
            else {
                EventlastTaskComplete = true;
            }


        }
    }

    /// <summary>
    /// Resolves the current task and shows it with the counter hidden; with no task, the panel is
    /// hidden.
    /// </summary>
    void ShowInGameNewLevelTask()
    {
        GetCurrentLevelTask();
        if (_currentLevelJinxTask != null)
        {
            InGameTaskShow(_currentLevelJinxTask.id);
            HideAmount();
        }
        else
        {
            GobjLevelTaskInfo.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// After GetCurrentLevelTask, a non-empty level task list replaces the chosen task with its
    /// first entry, even in event mode.
    /// </summary>
    void ShowInGameNewLevelTaskWithDelay()
    {
        GetCurrentLevelTask();
        tasks = TaskService.SharedTaskService.GetNewLevelTask();
        //检查是否有关卡任务，当没有关卡任务时会有空指针异常
        if (tasks.Count > 0)
        {
            _currentLevelJinxTask = TaskService.SharedTaskService.GetNewLevelTask()[0];
        }
        ReFreshTaskINOUT();
        HideAmount();
    }

    /// <summary>
    /// Skipped while a pause move is active or no task is set.
    /// </summary>
    private void ReFreshTaskINOUT()
    {
        if (_currentLevelJinxTask != null&&!InPauseMove)
            InGameTaskShow(_currentLevelJinxTask.id);
    }

    /// <summary>
    /// Decides the mode on the first call only, then selects the task for that mode.
    /// </summary>
    void GetCurrentLevelTask()
    {
        if (eventModeStatus == -1)
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
            {
                eventModeStatus = 0;
                JinxEventInfo eventInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo();
                eventAdditionSum = JinxEventServiceImpl.SharedJinxEventService.GetAddtionSum();
                // Only the first addition entry's bonus_modol is checked, and because this block
                // runs once, showcount is multiplied at most once.
                if (eventInfo.eventAdditonInfoList[0].bonus_modol != "0")
                    showcount *= eventAdditionSum;
            }
            else
            {
                eventModeStatus = 1;
            }
        }

        if (eventModeStatus == 0)
        {
            JinxEventInfo eventInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo();
            _curejinxEventInfo = eventInfo;
            //取出当前谁在做的任务
            for (int level = 0; level < eventInfo.eventLandRankRewardList.Count; level++)
            {
                eventlevel = level + 1;
                int taskId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventTaskIdByEventId(eventInfo.id, level);
                if (level==eventInfo.eventLandRankRewardList.Count-1)
                {
                    _currentLevelJinxTask = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAssignEventTask(taskId);
                    islastTask = true;
                }
                if (!TaskService.SharedTaskService.GetTaskIsComplete(taskId))
                {
                    _currentLevelJinxTask = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetAssignEventTask(taskId);
                    break;
                }

            }
        }
        else
        {
            // An empty list leaves the previously chosen task, possibly null, unchanged.
            tasks = TaskService.SharedTaskService.GetNewLevelTask();
            //检查是否有关卡任务，当没有关卡任务时会有空指针异常
            if (tasks.Count > 0)
            {
                _currentLevelJinxTask = tasks[0];
            }
        }
    }

    /// <summary>
    /// Re-runs RefreshTaskPanel for the task id stored in the panel name. NumberStyles.None accepts
    /// digits only, so a name with a sign, spaces or letters fails to parse and the refresh is
    /// skipped.
    /// </summary>
    public void IngameTaskRefresh()
    {
        if (islastTask&&eventModeStatus!=0)
        {
            return;
        }
        if (EventlastTaskComplete) {
            return;
        }
        int tempId;
        if(int.TryParse(GobjLevelTaskInfo.name, System.Globalization.NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out tempId))
            RefreshTaskPanel(GobjLevelTaskInfo, tempId);
    }

    /// <summary>
    /// The 2.5 s wait lets the completion effects play before the panel slides out.
    /// </summary>
    private IEnumerator WaitFxAndHidePanel()
    {

        yield return new WaitForSeconds(2.5f);
        HideTaskPanel();
    }

    void HideTaskPanel()
    {
        panelCanRefresh = false;
        // The panel slides to (0, -10, 0) over moveTime, and refreshes stay blocked until the
        // tween completes.
        GobjLevelTaskInfo.transform.DOLocalMove(new Vector3(0, -10,0), moveTime, false).OnComplete(HideTaskPanelOver);
    }

    /// <summary>
    /// Refreshes are allowed again; in event mode the next step is shown, and InGameTaskShow moves
    /// the panel back to the origin.
    /// </summary>
    void HideTaskPanelOver()
    {
        panelCanRefresh = true;
        if (eventModeStatus == 0)
        {
            ShowInGameNewLevelTask();
        }
    }
    void OnApplicationPause(bool pause)
    {
        PauseFun(pause);
    }

    void PauseFun(bool puase) {
    }


    public void ShowAmount()
    {
        GobjAddCountInfo.gameObject.SetActive(true);
    }
    void HideAmount()
    {
        GobjAddCountInfo.gameObject.SetActive(false);
    }
    /// <summary>
    /// RefreshTaskPanel starts and stops this coroutine by its string name, so renaming the method
    /// breaks both calls.
    /// </summary>
    IEnumerator DelyHideAmount()
    {
        yield return new WaitForSeconds(1.5f);
        HideAmount();
    }



    /// <summary>
    /// Shows the success popup for 4 s. Stopping waitforanimtion before starting it again means a
    /// second completion restarts the timer instead of letting the earlier one hide the popup
    /// early.
    /// </summary>
    void ShowTaskSuccessGetReward(string rewardtype)
    {
        if (rewardtype == "q000")
        {
            SprSuccessRewardTypeICON.spriteName = "Player_Icon_Coins_Big";
        }
        else if (rewardtype == "q001")
        {
            SprSuccessRewardTypeICON.spriteName = "Player_Icon_Gems_Big";
        }
        mAudioService.PlaytAudio("SFX_TaskComplete");
        GobSuccessGetRewardInfo.gameObject.SetActive(true);
        StopCoroutine("waitforanimtion");
        StartCoroutine("waitforanimtion");
    }

    /// <summary>
    /// Clearing the field after returning the object stops the same instance being returned to the
    /// pool twice.
    /// </summary>
    private void RecycleWeaponGameobj()
    {
        if (weaponPart_Obj == null)
        {
            return;
        }
        ObjectPool.DefaultObjectPool.returnObjectToPool(weaponPart_Obj);
        weaponPart_Obj = null;
    }
    private void RecycleEquipPartGameobj()
    {
        if (equipPart_Obj == null)
        {
            return;
        }
       ObjectPool.DefaultObjectPool.returnObjectToPool(equipPart_Obj);
        equipPart_Obj = null;
    }

    IEnumerator waitforanimtion()
    {
        yield return new WaitForSeconds(4f);
        GobSuccessGetRewardInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turning emission off stops new particles from spawning in every child system.
    /// </summary>
    private void CloseALLParticle(GameObject _obj)
    {
        var particle = _obj.GetComponentsInChildren<ParticleSystem>();
        foreach (var p in particle)
        {
            var em = p.emission;
            em.enabled = false;
        }
    }

    private void CloseALLAnimation(GameObject _obj)
    {
        Animation[] animations = _obj.GetComponentsInChildren<Animation>();
        foreach (var anim in animations)
        {
            anim.enabled = false;
        }

    }

    /// <summary>
    /// Only runs when rank info exists for the event. It sets progress from the task, then raises
    /// result to the current value when that is higher: the round score when rank_type is "0",
    /// otherwise the game's total count. For example, a stored 500 against a round score of 420
    /// stays 500. The upload happens either way.
    /// </summary>
    private void UpdateNewEventProcess(JinxEventInfo _jinxEventInfo, int _TaskID)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetPlayerEventUserRankInfoById(_jinxEventInfo.id) != null)
        {
            EventResult tempResult = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetPlayerEventUserRankInfoById(_jinxEventInfo.id);
            tempResult.progress = TaskService.SharedTaskService.GetTaskProgressCurrentCount(_TaskID);
            if(_jinxEventInfo.rank_type=="0")
            {
                if(tempResult.result< Player.sharedPlayer().ingamedatamanager.GetCurrentRoundScore())
                {
                    tempResult.result = Player.sharedPlayer().ingamedatamanager.GetCurrentRoundScore();
                }
            }
            else
            {
                if(tempResult.result< TaskService.SharedTaskService.GetCurrentGameTotalCount())
                {
                    tempResult.result = TaskService.SharedTaskService.GetCurrentGameTotalCount();
                }
            }

            JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().UpLoadEventProcess(tempResult);
        }
    }
    /// <summary>
    /// Blocks ReFreshTaskINOUT and moves the panel to x 0 and z -2000, keeping its y.
    /// </summary>
    void PauseMove() {
        InPauseMove = true;
        GobjLevelTaskInfo.transform.localPosition = new Vector3(0, GobjLevelTaskInfo.transform.localPosition.y, -2000);
    }
    /// <summary>
    /// Allows shows again and puts the panel back at the position recorded in Awake.
    /// </summary>
    void PauseMoveReturn() {
        InPauseMove = false;
        GobjLevelTaskInfo.transform.localPosition = ActiveTraslocal;
    }
    /// <summary>
    /// Removes the GameisPause listener that Awake added.
    /// </summary>
    void OnDestroy()
    {
        UIListenerData.ShareSingleTon.GameisPause.RemoveEvent(this);
    }
}
