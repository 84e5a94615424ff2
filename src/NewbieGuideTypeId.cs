// 捏脸界面的引导编号（JinxGuideChoose 判断是否显示跳过按钮）；代码里没有别处写到它的编号
public static class NewbieGuideTypeId
{
    /// <summary>
    /// 10705 follows the restart numbers 10701 to 10704 in NewbieGuideIndex but is not one of them.
    /// </summary>
    public const int joyful_dance = 10705;
}
