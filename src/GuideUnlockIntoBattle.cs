// 新手引导里进入战斗的统计步骤（FlurryStatisticsGame.GuideUnlockTravel 的参数；1、2 由 ChooseGame、UIStartGameCountDown 直接写出）
public static class GuideUnlockIntoBattle
{
    //第一次开始战斗
    public const int My = 3;
    //第二次开始战斗
    public const int Other = 4;
}
