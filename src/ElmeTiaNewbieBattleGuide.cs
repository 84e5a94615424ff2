/*
 * Pauses play and runs a step-based guide when a collider enters this trigger, then resumes
 * through the guide's completion callback. Every path follows the same pattern: it skips the guide
 * if ElmeTiaNeiHan.GetXiaoBaiAllWan reports its module as done, starts the guide through
 * GuideStepInvoker, pauses player movement and sets Time.timeScale near zero, and the callback
 * restores them. JINBI_EVENT mode runs its own module from step 1. CHUNJIE modes go through
 * ShowHuoDongGuide, which picks a per-battle-mode config. A separate check then runs guideModule
 * on the tutorial level, resuming from the saved step.
 */
using System;
using BrireRel;

public sealed class ElmeTiaNewbieBattleGuide : ViewBase
{
    /// <summary>
    /// Module for the tutorial-level guide, used both for the completion check and for the
    /// saved-step lookup.
    /// </summary>
    private ElmeTiaXiaoBaiModule guideModule = ElmeTiaXiaoBaiModule.NewbieBattle;

    private Player _curPlay;
    /// <summary>
    /// Looks up Player.sharedPlayer() only on the first read, while the field is null; later reads
    /// return the cached reference.
    /// </summary>
    public Player curPlay
    {
        get
        {
            if (_curPlay == null)
            {
                _curPlay = Player.sharedPlayer();
            }
            return _curPlay;
        }
    }

    /// <summary>
    /// Queried from the statistics service on every read, not cached, so each comparison in the
    /// branches below makes a new call.
    /// </summary>
    private GAMEPLAYMODE curPlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }

    /// <summary>
    /// Also read fresh on every access, so each else-if test in ShowHuoDongGuide asks the service
    /// again.
    /// </summary>
    private GameBattleMode CurBattleModel
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel(); }
    }


    public override void Call4TriggerEnter(UnityEngine.GameObject gobjCollider)
    {
        // Returning here also skips the base trigger handling, not just the guides.
        if (JinxServiceFactory.isOldGuide)
        {
            return;
        };

        base.Call4TriggerEnter(gobjCollider);

        // The two mode branches exclude each other, but the tutorial check below still runs after
        // either one.
        if (curPlayMode == GAMEPLAYMODE.JINBI_EVENT)
        {
            var guideM =  ElmeTiaXiaoBaiModule.JinBiEvent;

            if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(guideM))
            {
                // The completion callback reverses the pause applied just after this call.
                GuideStepInvoker.StartGuide(guideM, 1, null, () => {
                    curPlay.basicMovement.ReStartMove();
                    UnityEngine.Time.timeScale = 1f;
                }, isNeedXiong: true);
                curPlay.basicMovement.PauseMove();
                // Near zero rather than zero: scaled delta time becomes real time times 0.00001,
                // so a 1 s real frame advances scaled time by 0.00001 s.
                UnityEngine.Time.timeScale = 0.00001f;
            }
        }
        else if (curPlayMode == GAMEPLAYMODE.CHUNJIE || curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            ShowHuoDongGuide();
        }

        // Runs only on "lv_Tutorial_01" while not rebirthing and while GetMaxTravel("") is at most
        // 1; a value of 2, for example, returns here.
        if (!curPlay.RealCurrectLevelName.Equals("lv_Tutorial_01") 
            || curPlay.rebirthManager.isRebirthing
            || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("") > 1)
        {
            return;
        }

        // Only the collider named "PlayerNoumenon" starts the tutorial guide, and only while its
        // module is not reported done.
        if (gobjCollider.name == "PlayerNoumenon" && !ElmeTiaNeiHan.GetXiaoBaiAllWan(guideModule))
        {
            StartGuide();
        }

    }

    private void StartGuide()
    {
        // Resumes from the saved step; 0 or any negative value is raised to 1.
        int stepIndex = ElmeTiaNeiHan.GetXiaoBaiSte(guideModule);
        if (stepIndex < 1)
        {
            stepIndex = 1;
        }

        // The callback captures the step the guide started from, not the step it ended on.
        GuideStepInvoker.StartGuide(guideModule, stepIndex, null, () =>  { OnFinishGuide(stepIndex); });
        curPlay.basicMovement.PauseMove();
        UnityEngine.Time.timeScale = 0.00001f;
    }

    private void OnFinishGuide(int step)
    {
        // Movement restarts only when the guide started at step 1; a guide resumed at step 2
        // restores time scale but does not call ReStartMove here.
        if (step == 1)
        {
            curPlay.basicMovement.ReStartMove();
        }
        UnityEngine.Time.timeScale = 1f;
    }

    /// <summary>
    /// Picks the config for the current battle mode among five modes; any other mode shows nothing.
    /// The branches differ only in the config they read and in DaBaGame leaving the DaoJiShi pause
    /// alone.
    /// </summary>
    void ShowHuoDongGuide() 
    {
        if (CurBattleModel == GameBattleMode.BuLang)
        {
            if (ElmeTiaNeiHan.GetXiaoBaiAllWan(curPlay.ingamedatamanager.mBuLangInGameConfig.GetBattleXiaoBaiModule()))
            {
                return;
            }
            // Model info and dialog name come from the same config that supplies the module, so
            // all three stay matched to one mode.
            JinxBlaBlaBla.ModelInfo modeinfo = curPlay.ingamedatamanager.mBuLangInGameConfig.GetJinxBlaBlaBlaModelInfo();
            var birthKey = curPlay.ingamedatamanager.mBuLangInGameConfig.GetBlaBlaDuiHuaName();
            // Always starts at step 1. The callback clears both pause flags, returns control,
            // restarts movement and restores time scale.
            GuideStepInvoker.StartGuideByChangeEquip(curPlay.ingamedatamanager.mBuLangInGameConfig.GetBattleXiaoBaiModule(), 1, modeinfo, birthKey, null, () =>
            {
                GameBattleManager.instance.SetDaoJiShiIsPause(false);
                GameBattleManager.instance.SetPreToolWindowisPause(false);
                curPlay.isControl = true;
                curPlay.basicMovement.ReStartMove();
                UnityEngine.Time.timeScale = 1f;
            }, null);
            curPlay.basicMovement.PauseMove();
            UnityEngine.Time.timeScale = 0.00001f;
            // These pauses and the loss of control stay in effect until the guide's completion
            // callback reverses them.
            GameBattleManager.instance.SetPreToolWindowisPause(true);
            GameBattleManager.instance.SetDaoJiShiIsPause(true);
            curPlay.isControl = false;
        }
        else if (CurBattleModel == GameBattleMode.WenHaoXiangZi)
        {
            if (ElmeTiaNeiHan.GetXiaoBaiAllWan(curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetBattleXiaoBaiModule()))
            {
                return;
            }
            JinxBlaBlaBla.ModelInfo modeinfo = curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetJinxBlaBlaBlaModelInfo();
            var birthKey = curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetBlaBlaDuiHuaName();

            GuideStepInvoker.StartGuideByChangeEquip(curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetBattleXiaoBaiModule(), 1, modeinfo,birthKey, null,() =>
            {
                GameBattleManager.instance.SetDaoJiShiIsPause(false);
                GameBattleManager.instance.SetPreToolWindowisPause(false);
                curPlay.isControl = true;
                curPlay.basicMovement.ReStartMove();
                UnityEngine.Time.timeScale = 1f;
            }, null);
            curPlay.basicMovement.PauseMove();
            UnityEngine.Time.timeScale = 0.00001f;
            GameBattleManager.instance.SetPreToolWindowisPause(true);
            GameBattleManager.instance.SetDaoJiShiIsPause(true);
            curPlay.isControl = false;
        }
        else if (CurBattleModel == GameBattleMode.DaBaGame)
        {
            // If this reports the module done, no pause is applied and the method returns.
            if (ElmeTiaNeiHan.GetXiaoBaiAllWan(curPlay.ingamedatamanager.mDaBaInGameConfig.GetBattleXiaoBaiModule()))
            {
                return;
            }
            JinxBlaBlaBla.ModelInfo modeinfo = curPlay.ingamedatamanager.mDaBaInGameConfig.GetJinxBlaBlaBlaModelInfo();
            var birthKey = curPlay.ingamedatamanager.mDaBaInGameConfig.GetBlaBlaDuiHuaName();

            // The DaBaGame setup and callback toggle only the PreToolWindow pause and control, not
            // the DaoJiShi pause.
            GuideStepInvoker.StartGuideByChangeEquip(curPlay.ingamedatamanager.mDaBaInGameConfig.GetBattleXiaoBaiModule(), 1, modeinfo,birthKey, null,() =>
            {
                GameBattleManager.instance.SetPreToolWindowisPause(false);
                curPlay.isControl = true;
                curPlay.basicMovement.ReStartMove();
                UnityEngine.Time.timeScale = 1f;
            }, null);
            curPlay.basicMovement.PauseMove();
            UnityEngine.Time.timeScale = 0.00001f;
            GameBattleManager.instance.SetPreToolWindowisPause(true);
            curPlay.isControl = false;
        }
        else if (CurBattleModel == GameBattleMode.GoodBadBuLang)
        {
            if (ElmeTiaNeiHan.GetXiaoBaiAllWan(curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetBattleXiaoBaiModule()))
            {
                return;
            }
            JinxBlaBlaBla.ModelInfo modeinfo = curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetJinxBlaBlaBlaModelInfo();
            var birthKey = curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetBlaBlaDuiHuaName();

            // The callback reverses each pause and control change made just below.
            GuideStepInvoker.StartGuideByChangeEquip(curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetBattleXiaoBaiModule(), 1, modeinfo,birthKey, null,()=> {

                GameBattleManager.instance.SetDaoJiShiIsPause(false);
                GameBattleManager.instance.SetPreToolWindowisPause(false);
                curPlay.isControl = true;
                curPlay.basicMovement.ReStartMove();
                UnityEngine.Time.timeScale = 1f;
            }, null);
            curPlay.basicMovement.PauseMove();
            UnityEngine.Time.timeScale = 0.00001f;
            GameBattleManager.instance.SetPreToolWindowisPause(true);
            GameBattleManager.instance.SetDaoJiShiIsPause(true);
            curPlay.isControl = false;
        }
        else if (CurBattleModel == GameBattleMode.WuSuoPu)
        {
            if (ElmeTiaNeiHan.GetXiaoBaiAllWan(curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetBattleXiaoBaiModule()))
            {
                return;
            }
            JinxBlaBlaBla.ModelInfo modeinfo = curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetJinxBlaBlaBlaModelInfo();
            var birthKey = curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetBlaBlaDuiHuaName();

            // The same pause-and-resume pattern as the first branch, driven by the WuSuoPu config.
            GuideStepInvoker.StartGuideByChangeEquip(curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetBattleXiaoBaiModule(), 1, modeinfo, birthKey, null, () => {
                GameBattleManager.instance.SetDaoJiShiIsPause(false);
                GameBattleManager.instance.SetPreToolWindowisPause(false);
                curPlay.isControl = true;
                curPlay.basicMovement.ReStartMove();
                UnityEngine.Time.timeScale = 1f;
            }, null);
            curPlay.basicMovement.PauseMove();
            UnityEngine.Time.timeScale = 0.00001f;
            GameBattleManager.instance.SetPreToolWindowisPause(true);
            GameBattleManager.instance.SetDaoJiShiIsPause(true);
            curPlay.isControl = false;
        }
    }
}
