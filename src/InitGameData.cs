/*
 * Runs the opening sequence once preloading reports completion. GameInitComplete hides the loading
 * cover, fixes the camera rig and, after 0.5 s, calls ActualStartGame. ActualStartGame swaps the
 * UI music for the game track and starts the camera animation. It also launches two timed
 * coroutines and sets the road colour and texture. PlayStartAnimationWithDelay plays the intro
 * and, after about 3.2 s, hands control to SetSpeed. SetOriginCurrentGroundLevel runs at 4 s,
 * after the player is already moving.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InitGameData : MonoBehaviour
{
    private const string DarkModeTextureLuJin = "Texture/SceneBg/defalRoadDark";
    private const string LightModeTextureLuJin = "Texture/SceneBg/defalRoadLight";
    /// <summary>
    /// Looked up from the factory on every access, not cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    private void Start()
    {
        // Registers in Start for the notification that HomePreLoader posts when its preloading
        // finishes.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
    }

    public void GameInitComplete()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_PLAY_JIN_CHANG);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_QUASAVIK_OPENANIMATION);
        // Camera follow is switched off so the fixed rig pose below holds during the intro;
        // SetSpeed turns it back on.
        Player.sharedPlayer().cameraManager.followCamera.shouldFollowCamera = false;
        
        // Moves the parent of the main camera, so the main camera must have a parent transform.
        Camera.main.transform.parent.localPosition = new Vector3(0, 9.4f, -23.52f);
        Camera.main.transform.parent.eulerAngles = new Vector3(-15.37f, 0, 0);
        // Started by name, so it can also be stopped by name.
        StartCoroutine("DelayStartGame");
    }

    private IEnumerator DelayStartGame()
    {
        yield return new WaitForSeconds(0.5f);
        ActualStartGame();
    }

    private void ActualStartGame(bool isRestartGame = false)
    {
        Player.sharedPlayer().InitCurrentWeapon();
        // Fades the UI music volume from its current value to 0 over 2 s. The completion callback
        // then stops the UI music, so the stop never cuts the fade short.
        DOTween.To(() => mAudioService.GetUIBGMVolume(), delegate(float x)
            {
                mAudioService.SetUIBGMVolume(x);
            }, 0f, 2f)
            .OnComplete(TweenUiMusicComplete);
        // The game track starts alongside the UI fade, and TweenAudioVolumeByName is given 0, 1
        // and 2 s for it.
        mAudioService.PlayBGM("BGM_Jinx");
        mAudioService.TweenAudioVolumeByName("BGM_Jinx", 0f, 1f, 2f);
        Player.sharedPlayer().isStarted = true;
        Camera.main.transform.parent.gameObject.GetComponent<Animation>().Play("StartCamera");

        // Runs on its own clock, 4 s after this call, independently of the intro coroutine.
        StartCoroutine("SetOriginCurrentGroundLevel");
        StartCoroutine(PlayStartAnimationWithDelay());
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetStartBattlegroundTiming();
        SetRoadShaderColorWhenStartGame();

        SetRoadTexture();
    }

    private IEnumerator PlayStartAnimationWithDelay()
    {
        // Waits one frame so isStarted and the camera animation are already set before ON_GO is
        // posted.
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_GO);
        Player.sharedPlayer().particleActiveManager.QUASAVIKDust();
        Player.sharedPlayer().Shadow_QUASAVIK();
        GameQUASAVIKContral.ShowGameQUASAVIKAnimation();
        mAudioService.PlayYuYin("c000_VO_GameStart1");
        yield return new WaitForSeconds(1f);
        // The player needs at least four children, because child index 3 is moved linearly to its
        // local origin over 2.2 s.
        DOTween.To(() => Player.sharedPlayer().transform.GetChild(3).localPosition, delegate(Vector3 x)
            {
                Player.sharedPlayer().transform.GetChild(3).localPosition = x;
            }, Vector3.zero, 2.2f)
            .SetEase(Ease.Linear);
        Player.sharedPlayer().Shadow_Run();

        // Waits exactly the tween length, so ReturnGame runs when child 3 has reached the origin,
        // about 3.2 s plus a frame after ActualStartGame.
        yield return new WaitForSeconds(2.2f);
        Player.sharedPlayer().ReturnGame();
        Player.sharedPlayer().SetisShownStartAnimaiton(true);
        SetSpeed();
        GameBattleManager.instance.PreGameToolActivePanelShow();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_PREGAME_TOOL_ACTIVE_PANEL_SHOW);
        // One frame passes between showing the tool panel and refreshing UI alpha.
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_ALPHA_REFRESH);
        Player.sharedPlayer().ingamedatamanager.StartGame();
    }

    private IEnumerator SetOriginCurrentGroundLevel()
    {
        // Fires at 4 s, later than SetSpeed at about 3.2 s, so the original ground level is set
        // once the player has started moving.
        yield return new WaitForSeconds(4f);
        Player.sharedPlayer().basicMovement.SetOriginalCurrentGroundLevel();
    }

    public void SetSpeed()
    {
        Player.sharedPlayer().cameraManager.followCamera.shouldFollowCamera = true;
        // A guide index of 0 leaves isControl as it was.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 0)
        {
            Player.sharedPlayer().isControl = true;
        }
        if (Player.sharedPlayer().isGuide)
        {
            // During the guide the speed is a fixed 33; otherwise it comes from the level's start
            // speed. Either value is then passed to StartMove.
            Player.sharedPlayer().roadFollower.speedBackup = 33f;
        }
        else
        {
            Player.sharedPlayer().roadFollower.speedBackup = JinxServiceFactory.SharedJinxServiceFactory().GetLevelMapConfiguration().GetStartSpeed();
        }
        Player.sharedPlayer().basicMovement.StartMove(Player.sharedPlayer().roadFollower.speedBackup, false);
        // Sets the road follower's proportion to 0.01 after movement has started.
        Player.sharedPlayer().roadFollower.setCurrentProportion(0.01f);
    }

    private void TweenUiMusicComplete()
    {
        mAudioService.StopUIBGM();
    }

    private void SetRoadShaderColorWhenStartGame()
    {
        Hashtable hashtable = new Hashtable();
        // The receiver reads the colour from the "color" key; white is sent at game start.
        hashtable["color"] = Color.white;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.Notify_Change_RoadShaderColor, hashtable);
    }

    private void SetRoadTexture()
    {
        string styleString = DarkModeTextureLuJin;
        // Any colour type other than Dark selects the light road texture.
        if(DarkLightTool.mColorType.Value != UIColorType.Dark)
        {
            styleString = LightModeTextureLuJin;
        }

        // The notification is posted from the load callback, so the road texture changes only once
        // loading finishes, and ActualStartGame does not wait for it.
        ResourceManager.LoadTexture2D(styleString, delegate (Texture2D Texture)
        {
            Hashtable hashTab = new Hashtable();
            hashTab.Clear();
            hashTab["road"] = Texture;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.Notify_Change_RoadTexture, hashTab);
        });
    }
}
