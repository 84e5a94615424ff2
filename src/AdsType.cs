// GameGate.LogAds 上报的广告事件（按 int 发给服务器：0游戏开启 1进入商店 2进入探索 3每日登陆 4初始化 5强制插入广告 6可激励视频 7结束游戏）
// 没有调用方用到其中的成员。
public enum AdsType
{
}
