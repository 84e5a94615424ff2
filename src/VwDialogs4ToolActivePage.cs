/*
 * Runs the pre-battle tool picker: a panel of buff cells that slides in at battle start, lets the
 * player pick tools during a short countdown, then slides out and hands the picks to the battle.
 * Call4Show either shows the panel or skips straight to the task and battle UI. When it shows, the
 * cells are laid out for the current play mode, the panel tweens down, and Update counts to
 * ShowTime. Each pick callback applies its effect at once, records the tool type and ends the pick
 * phase when the mode's limit is reached. The end of the pick phase, whether by timeout or by a
 * full list, tweens the panel back and restores Time.timeScale. RealShowTaskWindows then sends
 * every recorded tool to GameBattleManager and hides the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class VwDialogs4ToolActivePage : ViewBtn
{
    /// <summary>
    /// Starts the view hidden and registers for the panel-hide notification; how that notification
    /// reaches this object is up to NotificationCenter.
    /// </summary>
    public sealed override void Call4Init()
    {
        base.Call4Init();
        this.Call4Hide();
        // The list must exist before any pick callback runs, because
        // AddToolListItemAndCheckiSChooseFull adds to it without a null check.
        this.SendMessJinxToolTypelist = new List<JINX_TOOL_TYPE>();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_PREGAME_TOOL_ACTIVE_PANEL_HIDE);
    }

    /// <summary>
    /// The panel is shown when guide 7 has occurred, the best ZuoLuo level is at least 3 and the
    /// mode is not EASYTTRAVEL; or in DARK mode with no further check; or in NORMAL mode once
    /// travel is unlocked. For example, a NORMAL battle with travel still locked and guide 7 not
    /// yet seen falls through to showTaskandUI and never shows the tools.
    /// </summary>
    public sealed override void Call4Show()
    {
        if ((JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(7) && this.isUnlockToolActive && this.CurPlayMode != GAMEPLAYMODE.EASYTTRAVEL) || this.CurPlayMode == GAMEPLAYMODE.DARK || (this.CurPlayMode == GAMEPLAYMODE.NORMAL && ElmeTiaDSer.isUnlockTraval()))
        {
            base.Call4Show();
            this.EntryAndShowView();
        }
        else
        {
            this.showTaskandUI();
        }
    }

    /// <summary>
    /// Advances the countdown by Player.dt only while the panel is open and neither pause flag is
    /// set, so a pause freezes curShowTime without resetting it. Once it reaches 2,
    /// EndEndChooseTool clears isOutShowTime, so the end step runs only once.
    /// </summary>
    private void Update()
    {
        if (this.isOutShowTime && !isPause && !this._isPause)
        {
            this.curShowTime += Player.dt;
            if (this.curShowTime >= ShowTime)
            {
                this.EndEndChooseTool();
            }
        }
    }

    /// <summary>
    /// Drops the game to quarter speed, at most once per isSetTimeScalSlow, and not after the
    /// countdown has run out. The notification lets click effects follow the new speed.
    /// </summary>
    public void SetTimeScaleSlow()
    {
        if (this.isSetTimeScalSlow || this.curShowTime >= ShowTime)
        {
            return;
        }
        Time.timeScale = 0.25f;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_RFRESH_CLICK_EFFECT_SPEED);
        this.isSetTimeScalSlow = true;
    }

    private void EntryAndShowView()
    {
        // Cells are laid out before the slide starts, so the panel never appears with the wrong
        // tools.
        this.InitePreGameListToolSettment();
        // The resting position is saved before any tween so the hide tween and KillTweener can put
        // the panel back there.
        this.originPostion = this.Saiqianzhunbei.transform.localPosition;
        // On the three guide levels the panel does not slide in. The countdown starts at once
        // through CompleteEntryEffect, and the panel stays at its saved position.
        if (this.m_Player != null && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
        {
            // The target keeps x and z and sets only y to 280. The 0.3 s OutBack ease slightly
            // overshoots before settling, and the countdown starts only when the tween completes.
            Vector3 a = new Vector3(this.Saiqianzhunbei.transform.localPosition.x, destinationPostionY, this.Saiqianzhunbei.transform.localPosition.z);
            DOTween.To(() => this.Saiqianzhunbei.transform.localPosition, delegate(Vector3 x)
            {
                this.Saiqianzhunbei.transform.localPosition = x;
            }, a, 0.3f).SetEase(Ease.OutBack).OnComplete(new TweenCallback(this.CompleteEntryEffect));
        }
        else
        {
            this.CompleteEntryEffect();
        }
        if (this.m_Player != null)
        {
            this.m_Player.isInPreGameToolPage = false;
        }
    }

    /// <summary>
    /// Maps a tool type to its pick callback and returns null for any type not listed.
    /// LIFE_ADDITION maps to the stock-based UseLifeAddtion, not to the ad path.
    /// </summary>
    private Action GetPreGameToolItemFun(JINX_TOOL_TYPE CurType)
    {
        Action result = null;
        switch (CurType)
        {
        case JINX_TOOL_TYPE.ATK_UP:
            result = new Action(this.UseATKUp);
            break;
        case JINX_TOOL_TYPE.PREGAMESHIELD:
            result = new Action(this.UsePreShield);
            break;
        case JINX_TOOL_TYPE.COIN_MULTIPLIER:
            result = new Action(this.UsePreCoinUp);
            break;
        case JINX_TOOL_TYPE.CHUNJIETIMEUP:
            result = new Action(this.UseChunJieTimePlus);
            break;
        case JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP:
            result = new Action(this.UseScoreUP);
            break;
        case JINX_TOOL_TYPE.LIFE_ADDITION:
            result = new Action(this.UseLifeAddtion);
            break;
        case JINX_TOOL_TYPE.ATTACK_ACCURATE:
            result = new Action(this.UsePefectUp);
            break;
        }
        return result;
    }

    /// <summary>
    /// In dark mode only ATK_UP, placed at x = -90, and PREGAMESHIELD, placed at x = 90, stay
    /// visible. Every other cell is deactivated and gets no callback.
    /// </summary>
    private void InitePreGameListToolSettmentInDarkMode()
    {
        UISprite uisprite = null;
        bool showTool = false;
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            VwCells4PreUseBuff component = this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>();
            // A cell's type comes from the sprite name on its first child, or from the cell's own
            // object name when that child has no UISprite.
            uisprite = component.transform.GetChild(0).GetComponent<UISprite>();
            JINX_TOOL_TYPE toolTypeFromIconName;
            if (uisprite == null)
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(component.gameObject.name);
            }
            else
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(uisprite.spriteName);
            }
            if (toolTypeFromIconName == JINX_TOOL_TYPE.ATK_UP)
            {
                // The opposite x offsets centre the two visible cells. The y and z values come
                // from the prefab.
                component.transform.localPosition = new Vector3(-90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else if (toolTypeFromIconName == JINX_TOOL_TYPE.PREGAMESHIELD)
            {
                component.transform.localPosition = new Vector3(90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else
            {
                showTool = false;
                component.gameObject.SetActive(false);
            }
            if (showTool)
            {
                component.ShowPreGameToolItem(toolTypeFromIconName, this.GetPreGameToolItemFun(toolTypeFromIconName));
            }
        }
    }

    /// <summary>
    /// Same scan as dark mode, but the second visible tool is COIN_MULTIPLIER at x = 90.
    /// </summary>
    private void InitePreGameListToolSettmentInLightMode()
    {
        UISprite uisprite = null;
        bool showTool = false;
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            VwCells4PreUseBuff component = this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>();
            uisprite = component.transform.GetChild(0).GetComponent<UISprite>();
            JINX_TOOL_TYPE toolTypeFromIconName;
            if (uisprite == null)
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(component.gameObject.name);
            }
            else
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(uisprite.spriteName);
            }
            if (toolTypeFromIconName == JINX_TOOL_TYPE.ATK_UP)
            {
                component.transform.localPosition = new Vector3(-90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else if (toolTypeFromIconName == JINX_TOOL_TYPE.COIN_MULTIPLIER)
            {
                component.transform.localPosition = new Vector3(90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else
            {
                showTool = false;
                component.gameObject.SetActive(false);
            }
            if (showTool)
            {
                component.ShowPreGameToolItem(toolTypeFromIconName, this.GetPreGameToolItemFun(toolTypeFromIconName));
            }
        }
    }

    /// <summary>
    /// The default layout hides shield, time-plus and coin and moves ATK_UP to x = -62. All
    /// remaining cells keep their prefab position, including any cell whose name is unrecognised,
    /// since GetToolTypeFromIconName turns that name into SCORE_MULTIPLIER_UP.
    /// </summary>
    private void InitePreGameListToolSettmentInDefaltMode()
    {
        UISprite uisprite = null;
        bool showTool = false;
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            VwCells4PreUseBuff component = this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>();
            uisprite = component.transform.GetChild(0).GetComponent<UISprite>();
            JINX_TOOL_TYPE toolTypeFromIconName;
            if (uisprite == null)
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(component.gameObject.name);
            }
            else
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(uisprite.spriteName);
            }
            switch (toolTypeFromIconName)
            {
            case JINX_TOOL_TYPE.ATK_UP:
                component.transform.localPosition = new Vector3(-62f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
                break;
            case JINX_TOOL_TYPE.PREGAMESHIELD:
            case JINX_TOOL_TYPE.CHUNJIETIMEUP:
            case JINX_TOOL_TYPE.COIN_MULTIPLIER:
                component.gameObject.SetActive(false);
                showTool = false;
                break;
            default:
                component.gameObject.SetActive(true);
                showTool = true;
                break;
            }
            if (showTool)
            {
                component.ShowPreGameToolItem(toolTypeFromIconName, this.GetPreGameToolItemFun(toolTypeFromIconName));
            }
        }
    }

    /// <summary>
    /// Spring-festival layout for battles other than DaBa and WuSuoPu: ATK_UP at x = -90 and
    /// CHUNJIETIMEUP at x = 90.
    /// </summary>
    private void InitePreGameListToolSettmentInHuoWenMode()
    {
        UISprite uisprite = null;
        bool showTool = false;
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            VwCells4PreUseBuff component = this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>();
            uisprite = component.transform.GetChild(0).GetComponent<UISprite>();
            JINX_TOOL_TYPE toolTypeFromIconName;
            if (uisprite == null)
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(component.gameObject.name);
            }
            else
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(uisprite.spriteName);
            }
            if (toolTypeFromIconName == JINX_TOOL_TYPE.ATK_UP)
            {
                component.transform.localPosition = new Vector3(-90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else if (toolTypeFromIconName == JINX_TOOL_TYPE.CHUNJIETIMEUP)
            {
                component.transform.localPosition = new Vector3(90f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else
            {
                showTool = false;
                component.gameObject.SetActive(false);
            }
            if (showTool)
            {
                component.ShowPreGameToolItem(toolTypeFromIconName, this.GetPreGameToolItemFun(toolTypeFromIconName));
            }
        }
    }

    /// <summary>
    /// Only ATK_UP is shown, centred at x = 0. This matches the one-pick limit that
    /// AddToolListItemAndCheckiSChooseFull sets for the DaBa and WuSuoPu battle models.
    /// </summary>
    private void InitePreGameListToolSettmentInDaBaMode()
    {
        UISprite uisprite = null;
        bool showTool = false;
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            VwCells4PreUseBuff component = this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>();
            uisprite = component.transform.GetChild(0).GetComponent<UISprite>();
            JINX_TOOL_TYPE toolTypeFromIconName;
            if (uisprite == null)
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(component.gameObject.name);
            }
            else
            {
                toolTypeFromIconName = this.GetToolTypeFromIconName(uisprite.spriteName);
            }
            if (toolTypeFromIconName == JINX_TOOL_TYPE.ATK_UP)
            {
                component.transform.localPosition = new Vector3(0f, component.transform.localPosition.y, component.transform.localPosition.z);
                component.gameObject.SetActive(true);
                showTool = true;
            }
            else
            {
                showTool = false;
                component.gameObject.SetActive(false);
            }
            if (showTool)
            {
                component.ShowPreGameToolItem(toolTypeFromIconName, this.GetPreGameToolItemFun(toolTypeFromIconName));
            }
        }
    }

    private void InitePreGameListToolSettment()
    {
        // CurPlayMode is read from the statistics service on each access, so the layout follows
        // the mode recorded for the battle that is starting.
        switch (this.CurPlayMode)
        {
        case GAMEPLAYMODE.DARK:
            this.InitePreGameListToolSettmentInDarkMode();
            return;
        case GAMEPLAYMODE.LIGHT:
            this.InitePreGameListToolSettmentInLightMode();
            return;
        case GAMEPLAYMODE.CHUNJIE:
        case GAMEPLAYMODE.CHUNJIE_LAST:
            // Both spring-festival modes split by battle model: DaBa and WuSuoPu get the
            // single-tool layout, and every other model gets the two-tool layout.
            if (this.CurBattleModel == GameBattleMode.DaBa || this.CurBattleModel == GameBattleMode.WuSuoPu)
            {
                this.InitePreGameListToolSettmentInDaBaMode();
                return;
            }
            this.InitePreGameListToolSettmentInHuoWenMode();
            return;
        default:
            this.InitePreGameListToolSettmentInDefaltMode();
            return;
        }
    }

    /// <summary>
    /// Starts the countdown from zero. It is reached either from the slide-in tween's completion or
    /// directly on guide levels.
    /// </summary>
    private void CompleteEntryEffect()
    {
        this.curShowTime = 0f;
        this.isOutShowTime = true;
    }

    /// <summary>
    /// This is the path taken when the panel is not shown. It unfreezes buttons and shows the
    /// battle UI right away.
    /// </summary>
    private void showTaskandUI()
    {
        MyButton.isFreeze = false;
        GameBattleManager.instance.BattleUiShow();
        if (this.m_Player != null)
        {
            // The delayed task guide runs only outside the guide levels and the tutorial, and only
            // in modes other than DARK, NORMAL and the spring-festival modes. In every other case
            // the page flag is cleared and the view hides at once.
            if (this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE) && JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetLastLevel() != "lv_Tutorial_01" && this.CurPlayMode != GAMEPLAYMODE.DARK && this.CurPlayMode != GAMEPLAYMODE.NORMAL && !this.isChunJieMode)
            {
                // Stopping before starting means a repeated call restarts the delay instead of
                // running the guide twice.
                base.StopCoroutine("DelayShowTaskGuide");
                base.StartCoroutine("DelayShowTaskGuide");
                return;
            }
            this.m_Player.isInPreGameToolPage = false;
        }
        // Reached when the task guide is not started, including when there is no player. On the
        // coroutine path the hide happens later, in RealShowTaskWindows.
        base.DoHide();
    }

    /// <summary>
    /// Final step of both the shown and the skipped paths. It decides whether to post the
    /// level-task notification, applies the recorded buffs, restores normal speed and hides the
    /// view.
    /// </summary>
    private void RealShowTaskWindows()
    {
        if (this.m_Player != null)
        {
            bool showTaskWindow = false;
            if (LevelTaskPageControllerNew.WuJinHasTask)
            {
                // With a task present, the window shows under the same level and mode exclusions
                // that showTaskandUI uses.
                if (this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE) && this.m_Player.RealCurrectLevelName != this.m_UnlockFunctionService.GetFunctionLevelMapName(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE) && this.CurPlayMode != GAMEPLAYMODE.DARK && this.CurPlayMode != GAMEPLAYMODE.NORMAL && !this.isChunJieMode)
                {
                    showTaskWindow = true;
                }
            }
            else
            {
                // Without a task, only JINXEVENT mode shows the window.
                if (this.CurPlayMode == GAMEPLAYMODE.JINXEVENT)
                {
                    showTaskWindow = true;
                }
                // Guide 7 is marked as occurred and banned here if it has not happened yet. Guide
                // 7 is also part of the condition in Call4Show, so later battles can then show the
                // tool panel.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(7))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(7);
                    JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(7, true);
                }
            }
            if (showTaskWindow)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_INGAME_NEW_LEVEL_TASK_SHOW);
            }
            this.m_Player.isInPreGameToolPage = false;
        }
        // The buffs are sent before the timescale reset and DoHide. With no picks the loop sends
        // nothing.
        this.SendMessToBatter();
        Time.timeScale = 1f;
        base.DoHide();
    }

    private IEnumerator DelayShowTaskGuide()
    {
        // The panel object is hidden at once. The 1.1 s wait uses scaled time, so it stretches if
        // Time.timeScale is below 1.
        this.Saiqianzhunbei.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.1f);
        this.RealShowTaskWindows();
        yield break;
    }

    /// <summary>
    /// Exact, case-sensitive match on the icon or object name. Any other string, including null,
    /// falls to the default and counts as SCORE_MULTIPLIER_UP.
    /// </summary>
    private JINX_TOOL_TYPE GetToolTypeFromIconName(string _iconName)
    {
        JINX_TOOL_TYPE result;
        switch (_iconName)
        {
        case "Player_Icon_scoreup_Big":
            result = JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP;
            break;
        case "Player_Icon_Healthup_Big":
            result = JINX_TOOL_TYPE.LIFE_ADDITION;
            break;
        case "Player_Icon_Perfectup_Big":
            result = JINX_TOOL_TYPE.ATTACK_ACCURATE;
            break;
        case "Player_Icon_ARMS_Big":
            result = JINX_TOOL_TYPE.ATK_UP;
            break;
        case "Darkhudun":
            result = JINX_TOOL_TYPE.PREGAMESHIELD;
            break;
        case "Player_Icon_Coins_Big":
            result = JINX_TOOL_TYPE.COIN_MULTIPLIER;
            break;
        case "TimePlus":
            result = JINX_TOOL_TYPE.CHUNJIETIMEUP;
            break;
        default:
            result = JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP;
            break;
        }
        return result;
    }

    private void PreGameToolActivePanelHide()
    {
        // Restarting the coroutine keeps a second hide request from running two slide-out tweens
        // at once.
        base.StopCoroutine("DelayPlayActivePageHideAni");
        base.StartCoroutine("DelayPlayActivePageHideAni");
    }

    private IEnumerator DelayPlayActivePageHideAni()
    {
        // Colliders are switched off first so that no further pick can land while the panel
        // leaves.
        this.SetToolItemBthNotUse();
        // A real-time wait is used because Time.timeScale may still be 0.25 or near zero at this
        // point, which would stretch a scaled wait.
        yield return new WaitForSecondsRealtime(0.1f);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        Time.timeScale = 1f;
        if (this.m_Player != null)
        {
            this.m_Player.isInPreGameToolPage = false;
        }
        // The 0.2 s tween returns the panel to the position saved on entry. The tweener is kept so
        // that KillTweener can stop it, which also skips the completion step.
        this.SaiQianDaoJuXiaoShiTweener = DOTween.To(() => this.Saiqianzhunbei.transform.localPosition, delegate(Vector3 x)
        {
            this.Saiqianzhunbei.transform.localPosition = x;
        }, this.originPostion, 0.2f).OnComplete(new TweenCallback(this.HideSaiQianToolCompleteNextDo));
        yield break;
    }

    /// <summary>
    /// Each child of the list is expected to carry a BoxCollider.
    /// </summary>
    private void SetToolItemBthNotUse()
    {
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            this.PreGameToolListParent.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Runs when the slide-out tween completes. It refreshes the score multiple and the blood UI so
    /// that buffs picked on the panel are displayed. It then goes through RealShowTaskWindows,
    /// which sends the buffs and hides the view, and finally drops the tween reference.
    /// </summary>
    private void HideSaiQianToolCompleteNextDo()
    {
        MyButton.isFreeze = false;
        GameBattleManager.instance.BattleUiShow();
        this.m_Player.ingamedatamanager.RefreshTotalScoreMultiple();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_BLOOD_Refresh);
        GameBattleManager.instance.RefreshBloodUI();
        this.RealShowTaskWindows();
        ScreenshotTool.SetCanAutoPopupShareWindow(true);
        this.SaiQianDaoJuXiaoShiTweener = null;
    }

    /// <summary>
    /// Shared end of the pick phase, reached both on timeout and when the pick list is full.
    /// Clearing isOutShowTime keeps Update from calling this again.
    /// </summary>
    private void EndEndChooseTool()
    {
        GameBattleManager.instance.ShowPauseBth();
        this.PreGameToolActivePanelHide();
        this.isOutShowTime = false;
    }

    private void UsePreGameToolSendMessToBatter(JINX_TOOL_TYPE _TempJinxToolType)
    {
        GameBattleManager.instance.SetSaiQianBuff(_TempJinxToolType, true);
    }

    /// <summary>
    /// Each recorded type is sent once per entry, so a tool picked twice is sent twice.
    /// </summary>
    private void SendMessToBatter()
    {
        if (this.SendMessJinxToolTypelist != null)
        {
            for (int i = 0; i < this.SendMessJinxToolTypelist.Count; i++)
            {
                this.UsePreGameToolSendMessToBatter(this.SendMessJinxToolTypelist[i]);
            }
        }
    }

    /// <summary>
    /// The pick limit depends on mode and battle model. NORMAL, ENDLESS and the spring-festival
    /// modes allow 1 pick for DaBa or WuSuoPu and 2 otherwise, and every other mode allows 4. For
    /// example, in DARK mode, picking ATK_UP and then the shield gives a count of 2, which is below
    /// 4, so the panel stays open until the 2 s countdown runs out.
    /// </summary>
    private void AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE CurChoosTool)
    {
        this.SendMessJinxToolTypelist.Add(CurChoosTool);
        GAMEPLAYMODE curPlayMode = this.CurPlayMode;
        if (curPlayMode == GAMEPLAYMODE.NORMAL || curPlayMode == GAMEPLAYMODE.ENDLESS || curPlayMode == GAMEPLAYMODE.CHUNJIE || curPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            if (this.CurBattleModel == GameBattleMode.DaBa || this.CurBattleModel == GameBattleMode.WuSuoPu)
            {
                if (this.SendMessJinxToolTypelist.Count >= 1)
                {
                    this.EndEndChooseTool();
                }
            }
            else if (this.SendMessJinxToolTypelist.Count >= 2)
            {
                this.EndEndChooseTool();
            }
        }
        else if (this.SendMessJinxToolTypelist.Count >= 4)
        {
            this.EndEndChooseTool();
        }
    }

    /// <summary>
    /// Adds 1 to the base score multiple. Stock is taken only when it is positive, so the count
    /// never goes negative.
    /// </summary>
    private void UseScoreUP()
    {
        ToolManager.sharedToolManager.scoremuliter = true;
        this.m_Player.ingamedatamanager.AddBasicScoreMultiple(1f);
        if (this.m_JinxToolService.GetPregameToolCount(JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP) > 0)
        {
            this.m_JinxToolService.AddPregameToolCount(JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP, -1);
        }
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_USE_SCOREUP_TOOL, 1);
        this.m_GameStatistics.UseScoreMultiplierUp();
        // The total multiple is recalculated right away so the score display reflects the pick
        // during the countdown.
        this.m_Player.ingamedatamanager.RefreshTotalScoreMultiple();
    }

    /// <summary>
    /// Raises max blood by 1 and changes the blood bar's segment style, taking one from stock when
    /// there is any.
    /// </summary>
    private void UseLifeAddtion()
    {
        ToolManager.sharedToolManager.inLifeAdd = true;
        this.m_Player.ingamedatamanager.AddMaxBlood(1);
        GameBattleManager.instance.SetBloodFenGeYangShi(false);
        if (this.m_JinxToolService.GetPregameToolCount(JINX_TOOL_TYPE.LIFE_ADDITION) > 0)
        {
            this.m_JinxToolService.AddPregameToolCount(JINX_TOOL_TYPE.LIFE_ADDITION, -1);
        }
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.LIFE_ADDITION);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_USE_ADDBLOOD_TOOL, 1);
        this.m_GameStatistics.UseLifeAddition();
    }

    /// <summary>
    /// Sets the accurate-attack flag and takes one from stock when there is any. It has no other
    /// immediate effect here.
    /// </summary>
    private void UsePefectUp()
    {
        ToolManager.sharedToolManager.inAttackAccure = true;
        if (this.m_JinxToolService.GetPregameToolCount(JINX_TOOL_TYPE.ATTACK_ACCURATE) > 0)
        {
            this.m_JinxToolService.AddPregameToolCount(JINX_TOOL_TYPE.ATTACK_ACCURATE, -1);
        }
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.ATTACK_ACCURATE);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_USE_PERFECTUP_TOOL, 1);
        this.m_GameStatistics.UseAttackAccurate();
    }

    /// <summary>
    /// Adds 1 attack without touching tool stock. It then marks as chosen the first cell whose
    /// sprite maps to ATK_UP.
    /// </summary>
    private void UseATKUp()
    {
        ToolManager.sharedToolManager.inAttackAccure = true;
        this.m_Player.ingamedatamanager.Addattack(1);
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.ATK_UP);
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            string spriteName = this.PreGameToolListParent.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName;
            if (this.GetToolTypeFromIconName(spriteName) == JINX_TOOL_TYPE.ATK_UP)
            {
                this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>().ShowChoose();
                break;
            }
        }
    }

    /// <summary>
    /// Ad flow for extra max blood. The countdown is stopped, time is nearly frozen at 1e-6, and
    /// player control and movement are paused. The first popup callback starts the ad coroutine,
    /// the second grants the reward with isUseJuan true, and WatchFails handles failure.
    /// </summary>
    private void ClickWatchADAddMaxBlood()
    {
        this.isOutShowTime = false;
        Time.timeScale = 1E-06f;
        this.m_Player.isControl = false;
        this.m_Player.basicMovement.PauseMove();
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate
        {
            base.StopCoroutine("WatchADAddMaxBlood");
            base.StartCoroutine("WatchADAddMaxBlood");
        }, delegate
        {
            this.WatchSuccessAddBlood(true);
        }, new Action<string>(this.WatchFails), false, null);
    }

    /// <summary>
    /// Buttons are frozen and a loading spinner is shown while the ad is being prepared.
    /// </summary>
    private IEnumerator WatchADAddMaxBlood()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        // WaitForSeconds counts scaled time, so multiplying by Time.timeScale turns the wait into
        // roughly ADwaitTime real seconds. If ADwaitTime were 2 at a timeScale of 1e-6, the wait
        // would be 2e-6 scaled seconds, which is about 2 real seconds.
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime * Time.timeScale);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        Time.timeScale = 1E-06f;
        MyButton.isFreeze = false;
        // Success grants the reward with isUseJuan false. The last callback logs step 0 when the
        // ad starts playing.
        SDKADTotalManager.sharedInstance.ShowAd(delegate
        {
            this.WatchSuccessAddBlood(false);
        }, new Action<string>(this.WatchFails), ADWeiZhi.EasyRebirth, 0, new Action(this.AddBloodOnStartPlayAd));
        yield break;
    }

    /// <summary>
    /// Logs an ad-watch step under a fixed event label. The step number and the ifAdCoin flag vary
    /// per call.
    /// </summary>
    private void FlurryAddBloodWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "战场看广告使用加血上限道具", ifAdCoin, false);
    }

    private void AddBloodOnStartPlayAd()
    {
        this.FlurryAddBloodWatchAd(0, false);
    }

    /// <summary>
    /// The isUseJuan path logs step 0 itself, because only the ShowAd call receives
    /// AddBloodOnStartPlayAd. Step 1 is logged on both paths.
    /// </summary>
    private void WatchSuccessAddBlood(bool isUseJuan)
    {
        if (isUseJuan)
        {
            this.FlurryAddBloodWatchAd(0, true);
        }
        this.FlurryAddBloodWatchAd(1, isUseJuan);
        // Only NORMAL and DARK modes report a mode-specific statistic.
        GAMEPLAYMODE curPlayMode = this.CurPlayMode;
        if (curPlayMode != GAMEPLAYMODE.NORMAL)
        {
            if (curPlayMode == GAMEPLAYMODE.DARK)
            {
                FlurryStatisticsGame.WatchAD_addBlood_FromDarkMode(this.m_GameLevelModeStatisticsService.GetDarkModeIndex(), true);
            }
        }
        else
        {
            FlurryStatisticsGame.WatchAD_addBlood_FromGoldCityMode(this.m_GameLevelModeStatisticsService.GetGoldCityModeIndex(), true);
        }
        // The countdown resumes without resetting curShowTime, and the game returns to quarter
        // speed rather than to 1.
        this.isOutShowTime = true;
        Time.timeScale = 0.25f;
        this.m_Player.isControl = true;
        this.m_Player.basicMovement.ReStartMove();
        // Applies the same effects as UseLifeAddtion but takes nothing from tool stock.
        ToolManager.sharedToolManager.inLifeAdd = true;
        this.m_Player.ingamedatamanager.AddMaxBlood(1);
        GameBattleManager.instance.SetBloodFenGeYangShi(false);
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.LIFE_ADDITION);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_USE_ADDBLOOD_TOOL, 1);
        this.m_GameStatistics.UseLifeAddition();
    }

    /// <summary>
    /// Creates the pre-game shield at once. Nothing is taken from stock, and the first matching
    /// cell is marked as chosen.
    /// </summary>
    private void UsePreShield()
    {
        ToolManager.sharedToolManager.inPreShield = true;
        this.m_Player.ingamedatamanager.CreateaddShield(false);
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.PREGAMESHIELD);
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            string spriteName = this.PreGameToolListParent.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName;
            if (this.GetToolTypeFromIconName(spriteName) == JINX_TOOL_TYPE.PREGAMESHIELD)
            {
                this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>().ShowChoose();
                break;
            }
        }
    }

    /// <summary>
    /// Only sets the double-coin flag and marks the cell. The coin effect itself is left to code
    /// that reads inDoubleCoin.
    /// </summary>
    private void UsePreCoinUp()
    {
        ToolManager.sharedToolManager.inDoubleCoin = true;
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.COIN_MULTIPLIER);
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            string spriteName = this.PreGameToolListParent.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName;
            if (this.GetToolTypeFromIconName(spriteName) == JINX_TOOL_TYPE.COIN_MULTIPLIER)
            {
                this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>().ShowChoose();
                break;
            }
        }
    }

    private void UseChunJieTimePlus()
    {
        // The extra time comes from the config of the current battle model. Any model outside
        // these three adds no time, but the pick is still recorded.
        GameBattleMode curBattleModel = this.CurBattleModel;
        switch (curBattleModel)
        {
        case GameBattleMode.WenHaoXiangZi:
            ToolManager.sharedToolManager.AddCJBattleT(this.m_Player.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoWenBattlePreToolAddTimes(), true);
            break;
        case GameBattleMode.BuLang:
            ToolManager.sharedToolManager.AddCJBattleT(this.m_Player.ingamedatamanager.mBuLangInGameConfig.GetHuoWenBattlePreToolAddTimes(), true);
            break;
        case GameBattleMode.GoodBadBuLang:
            ToolManager.sharedToolManager.AddCJBattleT(this.m_Player.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoWenBattlePreToolAddTimes(), true);
            break;
        }
        this.AddToolListItemAndCheckiSChooseFull(JINX_TOOL_TYPE.CHUNJIETIMEUP);
        // The cell is found by its object name, which matches how the layout scan reads a cell
        // with no UISprite on its first child.
        for (int i = 0; i < this.PreGameToolListParent.childCount; i++)
        {
            string name = this.PreGameToolListParent.GetChild(i).gameObject.name;
            if (this.GetToolTypeFromIconName(name) == JINX_TOOL_TYPE.CHUNJIETIMEUP)
            {
                this.PreGameToolListParent.GetChild(i).GetComponent<VwCells4PreUseBuff>().ShowChoose();
                break;
            }
        }
    }

    /// <summary>
    /// Undoes the pause from the ad click: control returns, speed goes back to 0.25 and the
    /// countdown resumes. The message is ignored.
    /// </summary>
    private void WatchFails(string msg = "")
    {
        this.m_Player.isControl = true;
        Time.timeScale = 0.25f;
        this.isOutShowTime = true;
        this.m_Player.basicMovement.ReStartMove();
    }

    /// <summary>
    /// Pauses or resumes the pick countdown without touching Time.timeScale.
    /// </summary>
    public void SetPreToolWindowisPause(bool isPause)
    {
        this._isPause = isPause;
    }

    /// <summary>
    /// Snaps the panel back to its resting position and kills the slide-out tween without
    /// completing it. As a result, HideSaiQianToolCompleteNextDo is not called.
    /// </summary>
    public void KillTweener()
    {
        this.Saiqianzhunbei.transform.localPosition = this.originPostion;
        this.SaiQianDaoJuXiaoShiTweener.Kill(false);
        this.SaiQianDaoJuXiaoShiTweener = null;
    }

    /// <summary>
    /// Local y that the panel slides down to when it opens.
    /// </summary>
    private const float destinationPostionY = 280f;

    /// <summary>
    /// Length of the pick countdown, in the same units as Player.dt.
    /// </summary>
    private const float ShowTime = 2f;

    /// <summary>
    /// Panel position captured on entry and used as the target of the hide tween.
    /// </summary>
    private Vector3 originPostion;

    /// <summary>
    /// True once the best owned ZuoLuo level is 3 or more. This is one of the conditions for
    /// showing the panel.
    /// </summary>
    private bool isUnlockToolActive
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= 3;
        }
    }

    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get
        {
            return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        }
    }

    private GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return this.m_GameStatistics.GetStartGameMode();
        }
    }

    private GameBattleMode CurBattleModel
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
        }
    }

    /// <summary>
    /// True for either spring-festival mode. It excludes those modes from the task guide and the
    /// task window.
    /// </summary>
    private bool isChunJieMode
    {
        get
        {
            return this.CurPlayMode == GAMEPLAYMODE.CHUNJIE || this.CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST;
        }
    }

    private GameStatisticsService m_GameStatistics
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    private UnlockFunctionService m_UnlockFunctionService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService();
        }
    }

    private Player m_Player
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    private JinxToolService m_JinxToolService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetToolService();
        }
    }

    /// <summary>
    /// True while the pick countdown is running. It is set on entry and after the ad flow, and
    /// cleared at the end of the pick phase and while an ad is offered.
    /// </summary>
    private bool isOutShowTime;

    /// <summary>
    /// Makes SetTimeScaleSlow apply its slowdown only once.
    /// </summary>
    private bool isSetTimeScalSlow;

    /// <summary>
    /// Seconds counted toward ShowTime, reset to 0 on entry.
    /// </summary>
    private float curShowTime;

    /// <summary>
    /// Parent of the tool cells. Each child is expected to have a VwCells4PreUseBuff, a BoxCollider
    /// and an icon as its first child.
    /// </summary>
    [SerializeField]
    private Transform PreGameToolListParent;

    /// <summary>
    /// The panel object that slides in and out and is hidden before the delayed task guide.
    /// </summary>
    [SerializeField]
    private Transform Saiqianzhunbei;

    /// <summary>
    /// Pause set from outside through SetPreToolWindowisPause and checked by Update.
    /// </summary>
    private bool _isPause;

    /// <summary>
    /// Tools picked, in order, with duplicates allowed. Its count drives the pick limit, and the
    /// buffs are sent from it.
    /// </summary>
    private List<JINX_TOOL_TYPE> SendMessJinxToolTypelist;

    /// <summary>
    /// Slide-out tweener, held only between the start of the hide tween and its completion or
    /// KillTweener.
    /// </summary>
    private Tweener SaiQianDaoJuXiaoShiTweener;
}
