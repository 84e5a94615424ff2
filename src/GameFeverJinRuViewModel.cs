/*
 * Lets the player start fever by pressing the controller's B button while the entry view is shown.
 * Input is accepted only between the view's after-show and ready-hide hooks, and only when the
 * game is not paused. FeverEnter then checks blood, guide step and player state. If they pass, it
 * posts the start notification, resumes movement and deactivates this object.
 */
using BrireRel;
using UnityEngine;
[RequireComponent(typeof(GameFeverJinRuView))]
public class GameFeverJinRuViewModel : ViewModeBase<GameFeverJinRuView>
{
    private Player curPlay => Player.sharedPlayer();
    //true时才可以检测搓
    private bool canCheckInput = false;
    public void SetGuideShouZhiShow(bool isShow)
    {
        mUIView.SetGuideShouZhiShow(isShow);
    }

    protected override void OnInite()
    {
        // The handler sits on a static event, so OnDestroy removes it to stop a destroyed object
        // from being called.
        GameControllerChecker.OnClickB += JoystickOnClickB;
    }
    private void OnDestroy()
    {
        GameControllerChecker.OnClickB -= JoystickOnClickB;
    }
    private void JoystickOnClickB()
    {
        if(canCheckInput && !curPlay.isPause)
        {
            FeverEnter();
        }
    }
    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        //禁止在前面搓
        canCheckInput = false;
    }
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        //出现时允许搓
        canCheckInput = true;
    }
    protected override void OnRest()
    {

    }

    void FeverEnter()
    {

        // Fever starts only when blood is at least 1 and the newbie guide index is not 16 through
        // 21. The guide index is read again for each comparison.
        Player player = Player.sharedPlayer();
        //血量大于0，一定阶段不开放
        if (player.ingamedatamanager.getBlood() >= 1 && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 16
                       && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 17
                       && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 18
                       && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 19
                       && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 20
                       && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().GetGuideIndex() != 21)
        {
            //不满足一定阶段条件
            if (player.isInResult
                   || player.isInCheckPoint
                   || !FeverModeManager.isCanNextFever
                   || player.fallDie //掉坑里
                   || player.crashDie //撞击扎针
                   || player.transform.localPosition.y < 0)
            {
                // Returns without effect when the player is in results or at a checkpoint, when
                // fever is not yet allowed, when the player fell or crashed, or when the player is
                // below local y 0.
                return;
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.STARTEFEVER);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_SHOUZHI);
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("CONVERSATION_CLICK", InputType.CLICK);
                player.isControl = true;
                player.basicMovement.ReStartMove();
                player.clockScale = 1;
                gameObject.SetActive(false);
            }
        }
    }
}
