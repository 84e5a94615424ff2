/*
 * Review window with its own target string. When the app resumes after the jump, it grants a
 * single reward and closes from that reward page's callback.
 */
using BrireRel;
using UnityEngine;

public class WuQiHaoPingWindow : GoogleHaoPingWindow
{
    protected override string mTarget => "TapTap_WuQi";
    protected override void OnApplicationPause(bool pauseStatus)
    {
        if (!mIsClickedJumpReview)
        {
            return;
        }
        if (!pauseStatus)
        {
            // The flag is cleared first so a later resume cannot grant the reward again.
            mIsClickedJumpReview = false;
            JinxReward jinxReward = new JinxReward
            {
                rewardType = "w336",
                rewardCount = 1
            };
            gameObject.SetActive(false);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, CloseWindow);
        }
    }
}
