/*
 * Sends the player to a review page: JumpToChannelReview hands the channel to
 * AppConstant.GetReviewUrl and opens the returned URL with Application.OpenURL.
 */
using UnityEngine;
using Bridge;
using BrireRel;

public static class ContactUsUtil
{
    public static void JoinQQGroup(System.Action successCallBack, System.Action<string> failedCallBack)
    {
    }

    public static void JumpToChannelReview(SunnyChannel channel)
    {
        // Every branch makes the same call, so a listed channel and an unlisted one both open the
        // URL looked up by their own value.
        switch (channel)
        {
            case SunnyChannel.TapTap:
                //TapTap审核服渠道
                Application.OpenURL(AppConstant.GetReviewUrl(channel));
                break;
            case SunnyChannel.TapTap_Global:
            case SunnyChannel.Mooncake_Android_Global:
                //吃饭唠嗑审核服
                Application.OpenURL(AppConstant.GetReviewUrl(channel));
                break;

            default:
                Application.OpenURL(AppConstant.GetReviewUrl(channel));
                break;
        }
    }
    public static void OpenWeChatCustomerServiceChat(System.Action successCallBack, System.Action<string> failedCallBack)
    {
    }
}
