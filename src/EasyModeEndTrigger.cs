/*
 * When the player body enters, stays in or leaves this trigger during easy travel mode, a one-time
 * ending starts. Input is disabled, a DOTween sequence lowers Time.timeScale toward minScale, and
 * Update counts frames until the end UI appears. The frame counts come from the frame rate at the
 * moment the ending starts. After the UI is posted, a coroutine waits a further count of frames,
 * restores the time scale, marks easy travel complete, hides the UI and opens the results page.
 * isStartEnd keeps the three trigger callbacks from starting the ending more than once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EasyModeEndTrigger : MonoBehaviour
{
    public float durationSlowly = 0.5f;
    public float begShowEndUI = 0.2f;
    public float durationShowEndUI = 5f;

    private float minScale = 0.01f;
    /// <summary>
    /// Frames left before the end UI is shown; it stays -1 until StartEnding sets it.
    /// </summary>
    private float count4UI = -1;
    /// <summary>
    /// Tweened value that updateTimeScale copies into Time.timeScale; the DOTween getter and setter
    /// lambdas read and write it.
    /// </summary>
    public float timeScale { get; set; }

    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    private Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    private DG.Tweening.Sequence quenceGroup1;
    /// <summary>
    /// 当前游戏玩法模式
    /// </summary>
    private GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
        }
    }
    void OnTriggerEnter(Collider gobjCollider)
    {
        if (gobjCollider.name == "PlayerNoumenon" && CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL )
        {
            if (!isStartEnd)
            {
                StartEnding();
            }
        }
    }
    void OnTriggerStay(Collider gobjCollider)
    {
        if (gobjCollider.name == "PlayerNoumenon" && CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL )
        {
            if (!isStartEnd)
            {
                StartEnding();
            }
        }

    }
    void OnTriggerExit(Collider gobjCollider)
    {
        if (gobjCollider.name == "PlayerNoumenon" && CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL )
        {
            if (!isStartEnd)
            {
                StartEnding();
            }
        }

    }

    private bool isCanShowUI;
    private float count4EndUI;
    public  void HideTrigger()
    {
    }
    void stopSquence()
    {
        if (quenceGroup1 != null)
        {
            quenceGroup1.Kill(false);
            quenceGroup1 = null;
        }
    }
    void Update()
    {
        if(isCanShowUI)
        {
            if (count4UI <= 0)
            {
                isCanShowUI = false;

                // The slow-down tween is killed first so its OnUpdate cannot write a small time
                // scale back after the scale is restored to 1.
                stopSquence();
                completeSlowly();
                rebackTimeScale();
                showEndUI();
            }
            // The countdown runs once per rendered frame, so the delay is in frames, not seconds:
            // from 12 it fires on the 13th Update.
            count4UI--;
        }
    }
    void rebackTimeScale()
    {
        timeScale = 1;
        Time.timeScale = timeScale;	
    }
    void showEndUI()
    {
        mAudioService.PlaytAudio("SFX_Huge_Hit", 1f, false);
        mAudioService.SetVolumeByName("BGM_Jinx", 1f);
        mAudioService.PlayYuYin("c000_VO_Tfinish", 1f);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_GUIDE_BATTLE_END_UI);
        StartCoroutine(endBattle());
    }
    IEnumerator endBattle()
    {

        // yield return null resumes on the next frame, so this waits count4EndUI frames, for
        // example 300 at 60 FPS with durationShowEndUI 5.
        if (count4EndUI > 0)
        {
            for (int i = 0; i < count4EndUI; i++)
            {
                yield return null;
            }

        }
        rebackTimeScale();

        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsCompleteEasyTravel(true);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HIDE_GUIDE_BATTLE_END_UI);

        ToolManager.sharedToolManager.KillAllTool();
        curPlay.GoToReultPage();
    }

    private void PlayPataModeRondVo()
    { 
        // The int overload of Random.Range excludes the maximum, so the suffix is 0 to 3.
        int NeedIndex= UnityEngine.Random.Range(0, 4);
        string CurVoName = "c000_VO_Darkend_" + NeedIndex;
        mAudioService.PlayYuYin(CurVoName, 1f);
        mAudioService.PlaytAudio("SFX_BoxOpen_Fever", 1f, false);
        mAudioService.PlaytAudio("SFX_ElectircSword_Attack", 1f, false);
    }
    private bool isStartEnd = false;
    void StartEnding()
    {
        GameBattleManager.instance.HidePauseBth();
        ScreenshotTool.SetCanAutoPopupShareWindow(false);
        isStartEnd = true;
        curPlay.isControl = (false);
        curPlay.SetIntroType(-1F);
        // The scale is reset to 1 so the tween always starts from normal speed, even if an earlier
        // change left it lower.
        timeScale = 1f;
        Time.timeScale = timeScale;
        stopSquence();
        quenceGroup1 = DOTween.Sequence();
        // Tweens timeScale from 1 down to minScale over durationSlowly, pushes each step into
        // Time.timeScale and freezes the player when the tween completes.
        var tweener = DOTween.To(()=>timeScale, x=> timeScale = x, minScale, durationSlowly).OnUpdate(updateTimeScale).OnComplete(completeSlowly);
        quenceGroup1.Append(tweener);
        quenceGroup1.Play();


        // Uses the last frame's delta: a delta of 0.0167 gives about 60 FPS, so with the defaults
        // count4UI is about 12 and count4EndUI about 300.
        float FPS = 1.0f / Time.deltaTime;
        count4UI = FPS * begShowEndUI;
        count4EndUI = FPS * durationShowEndUI;

        isCanShowUI = true;
    }
    void updateTimeScale()
    {
        Time.timeScale = timeScale;
        // The freeze starts early once timeScale drops below twice minScale (0.02 with the
        // default), before the tween finishes.
        if (timeScale - minScale < minScale)
        {
            completeSlowly();
        }
    }
    void completeSlowly()
    {
        curPlay.basicMovement.PauseMove();
        curPlay.animationPlayer.setIsPause(true);
    }
}
