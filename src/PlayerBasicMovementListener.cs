/*
 * Turns callbacks from the basic movement system (turn, fall, roll, land, tread, climb and jump
 * peak) into changes to the player's state, speed-manager calls and NotificationCenter posts.
 * Start caches the shared Player, so callbacks that use playerScript depend on Start having run
 * first. Several methods read Player.sharedPlayer() directly instead. The audio service is looked
 * up through the factory each time the property is read.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayerBasicMovementListener : MonoBehaviour, BaisicMovementListener
{
    Player playerScript;
    void Start()
    {
        playerScript = Player.sharedPlayer();
    }
    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    /// <summary>
    /// Does nothing while results are showing. Otherwise it resumes a pending wall climb
    /// (readyTryClimb 0 is left, 1 is right, any other value is none), resets a strong gravity and
    /// then replays the last operation.
    /// </summary>
    public void TurnOver()
    {
        if (Player.sharedPlayer().isInResult)
        {
            return;
        }

        if (playerScript.readyTryClimb == 0)
        {
            playerScript.TryClimbLeft();
        }
        else if (playerScript.readyTryClimb == 1)
        {
            playerScript.TryClimbRight();
        }

        // Only off a special road path: a gravity of -400 or lower, such as -500, is set back to
        // normal and vertical velocity is zeroed.
        if (playerScript.basicMovement.GetNowSpecialRoadPath() == null && playerScript.basicMovement.GetGravity() <= -400)
        {
            playerScript.basicMovement.SetGravityToNormal();
            playerScript.basicMovement.SetVelocityY(0);
        }

        // This runs after the reset above, so a normal non-zero gravity still plays the decline
        // animation.
        if (Player.sharedPlayer().basicMovement.GetGravity() != 0)
        {
            Player.sharedPlayer().UpDeclineAnimation();
        }

        playerScript.RcoverLastOperate();
    }


    public void FallStart()
    {
        NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_ON_SWIMUP_DECLINE);
    }
    /// <summary>
    /// On landing from a fall, it resumes combo timing, notifies listeners and stops climbing with
    /// all four flags true. Dust is spawned only if the player is alive, and any active super jump
    /// is cleared.
    /// </summary>
    public void FallOver()
    {
        playerScript.SetisPuaseCombTime(false);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_LAND);

        playerScript.basicMovement.StopClimb(true, true, true, true);
        if(Player.sharedPlayer().alive)
        {
            playerScript.particleActiveManager.CreateFallDownDust();
        }
        if (playerScript.IsSuperJumping())
        {
            playerScript.SetIsSuperJump(false , true);
        }
    }
    /// <summary>
    /// If a super-jump roll cancel is pending, the flag is used up and the roll boost ends at once
    /// with no end notification. Otherwise the roll-end notification is posted and the normal boost
    /// ending runs.
    /// </summary>
    public void RollOver()
    {
        if(playerScript.GetsuperJumpRollcancleState())
        {
            playerScript.SetCurSuperJumpRollcancleState(false);
            playerScript.jinxSpeedManager.OnRollAcceleratorEndImmediately();
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMDOWN_END);
            playerScript.jinxSpeedManager.OnRollAcceleratorEnd();
        }
    }

    public void CloseRollDelay()
    {
    }

    /// <summary>
    /// When started as a coroutine, this ends the roll boost after half a second.
    /// </summary>
    IEnumerator DelayRollOver()
    {
        yield return new WaitForSeconds(0.5f);
        playerScript.jinxSpeedManager.OnRollAcceleratorEnd();
    }

    /// <summary>
    /// The wall state reset to -1 and the super-jump clear happen before the height check, so they
    /// apply to every landing.
    /// </summary>
    public void LandOver()
    {
        playerScript.SetisPuaseCombTime(false);
        playerScript.basicMovement.SetLeftRightWallStatue(-1);
        
        if(playerScript.IsSuperJumping())
            playerScript.SetIsSuperJump(false , true);

        // Landings below local y 1 skip the ground handling.
        if (Player.sharedPlayer().transform.localPosition.y < 1) return;

        // A landing counts as on the ground only if local y equals the current ground level
        // exactly, that level is not -1 and the player is not moving down. In fever it then adds a
        // 0.6 roll before the impact release.
        if (playerScript.basicMovement.GetCurrentGroundLevel() == playerScript.transform.localPosition.y &&
            playerScript.basicMovement.GetCurrentGroundLevel() != -1 && !playerScript.basicMovement.isDown)
        {

            if (Player.sharedPlayer().isFever)
            {
                playerScript.SwimRoll(0.6f, true);
            }

            playerScript.ImpactRelease();

            playerScript.RcoverLastOperate();

        }
    }


    /// <summary>
    /// Applies only above local y 1. It clears the attack flag, and if a tread is armed and the
    /// downward raycast hits a monster, it disarms the tread and bounces the player.
    /// </summary>
    public void TreadOver()
    {
        if (Player.sharedPlayer().transform.localPosition.y < 1) return;
        playerScript.AOTIsAttacke = false;

        if (playerScript.isReadyTread)
        {
            playerScript.basicMovement.SetLeftRightWallStatue(-1);
            if (playerScript.rayCastManager.DownAttackMonster(false))
            {
                playerScript.isReadyTread = false;
                // The bounce is 1.5 times the normal jump height over the normal time: a
                // jumpUpHeight of 2 gives 3.
                playerScript.PlayJump(playerScript.jumpUpHeight*1.5f, playerScript.jumpUpTime, true);
            }
        }
    }


    /// <summary>
    /// Climb audio and particles stop before the fever check, so they end even when fever makes
    /// this method return early, leaving road speed and the UI untouched.
    /// </summary>
    public void ClimbOver()
    {
        mAudioService.StopAudio("SFX_Climb");
        Player.sharedPlayer().particleActiveManager.RecycleClimbParticle();

        int WallStatie = playerScript.basicMovement.GetLeftRightWallStatue();

        if(playerScript.isFever)
        {
            Debug.LogError("exit wall  when in fever ....  ");
            return;
        }
        // Puts back the road follower speed saved in speedBackup.
        Player.sharedPlayer().basicMovement.roadFollower.speed = Player.sharedPlayer().basicMovement.roadFollower.speedBackup;
        // Wall state 0 posts the left-climb end and 1 posts the right-climb end; any other value
        // posts nothing.
        if (WallStatie == 0)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_CLIMB_LEFT_END);
        }
        else if (WallStatie == 1)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_CLIMB_RIGHT_END);
        }

        GameBattleManager.instance.GameEndVelveRenZhouBiHideAllUI();
    }

    /// <summary>
    /// Stops climb audio and particles and reports a climb turn-back to the in-game data manager.
    /// </summary>
    public void ClimbStatusDefeult()
    {
        mAudioService.StopAudio("SFX_Climb");
        Player.sharedPlayer().particleActiveManager.RecycleClimbParticle();
        Player.sharedPlayer().ingamedatamanager.ClimbTurnBack();
    }

    /// <summary>
    /// At the top of a jump, outside results: more than 1 unit above ground without a super jump
    /// restores normal gravity, and a super jump starts its descent instead. If the raycast finds
    /// no target, the decline notice is posted.
    /// </summary>
    public void JumpClimax()
    {
        if (Player.sharedPlayer().isInResult)
        {
            return;
        }
        if (Player.sharedPlayer().basicMovement.GetCurrentDistYFormPlayerToGround() > 1 && !playerScript.IsSuperJumping())
        {
            Player.sharedPlayer().basicMovement.SetGravityToNormal();
        }
        if(playerScript.IsSuperJumping())
        {
            playerScript.SuperJumpDown();
        }
        if (!Player.sharedPlayer().rayCastManager.CheckHasTarget())
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP_DECLINE);
        }
    }
}
