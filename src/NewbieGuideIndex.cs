// 重新开始新手引导时要重新打开的引导编号（JinxGuideTipsPopup.StartNewGuide）；代码里没有别处写到这些编号
public static class NewbieGuideIndex
{
    //第一次通关关卡
    public const int FIRST_STAR = 10701;
    //巨怪首次遇敌
    public const int JUGUAI_KEJI_GUILD = 10702;
    //10级一宝箱
    public const int OPEN_BOX_STARTING_ANIM = 10703;
    //成长值倍率引导
    public const int MULTIPLE_RISE_GUIDE = 10704;
}
