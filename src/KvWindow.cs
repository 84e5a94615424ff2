/*
 * Window that opens an external page: TapTap_Global and Mooncake_Android_Global channels open the
 * TapKvUrl config link, and other channels open a fixed social post.
 */
using UnityEngine;

public class KvWindow : WindowManagerBase
{
    private void OpenShowFacebookPage()
    {
        Application.OpenURL("https://social.example/posts/1000000000");
    }

    private void OpenTapTapPage()
    {
        var url = GameGate.sharedInstance.getCfgValStr("TapKvUrl");
        // A missing or empty config value opens nothing.
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }

    private void ShowTapTapPage()
    {
        var channel = AppConstant.SunnyChannel;
        if (channel == SunnyChannel.TapTap_Global || channel == SunnyChannel.Mooncake_Android_Global)
        {
            OpenTapTapPage();
        }
        else
        {
            OpenShowFacebookPage();
        }
    }
}
