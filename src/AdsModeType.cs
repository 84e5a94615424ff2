// 广告的种类（广告 SDK 播放结束后回调给 BaseSDKads._CBackMsg）
public enum AdsModeType
{
    RewardedVideoAD,
    InterstitialVideoAD,
}
