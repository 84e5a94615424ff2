// 新手流程的引导编号（JinxSingleModel 判断主界面是否显示新手角色）
public enum NewbieGuideFlow
{
    //NewbieGuideService.UNLOCK_GAME_FEVER_END_GUIDE
    FirstJinxFever = 8,
}
