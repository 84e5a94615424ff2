// 结算页判断新手是否要回主界面的引导编号：与 ElmeTiaDSer 里的 10201（购买武器）、10202（强化武器）相同
public static class NewbieGuideId
{
    public const int ElmeTia0201 = 10201;
    public const int ElmeTia0202 = 10202;
}
