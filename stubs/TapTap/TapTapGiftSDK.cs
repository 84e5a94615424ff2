// Stand-in for TapTap's gift-code service (TapTapGiftSDK, global namespace): a code is redeemed on TapTap's server for
// a player signed in with a TapTap account. Sign-in is not rebuilt and there is no TapTap account on this device, so a
// check ends, on the next frame, with Not_TapTap_Account_Login (the game then asks its own server).

using System;
using System.Collections;

public static class TapTapGiftSDK
{
    public static class ErrorCode
    {
        public const int NotLogin = 1;
        public const int Not_TapTap_Account_Login = 2;
        public const int NetError = 3;
    }

    // One reward of a redeemed code, as the server's JSON lists them.
    public class ContentObj
    {
        public string name;
        public int number;
    }

    public static IEnumerator CheckTapDuiHuanMa(string code, Action<int, string> onFinishCheck)
    {
        yield return null;
        onFinishCheck?.Invoke(ErrorCode.Not_TapTap_Account_Login, "No TapTap account signed in on this device");
    }
}
