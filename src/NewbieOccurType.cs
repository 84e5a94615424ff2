// 战斗内新手引导的编号，值即 GuideBaseData 里的引导下标（与 NewbieGuideService 的 GUIDE_*_STEP_* 常量一致）：
// 踩头引导记 AOE 统计（FlurryStatisticsGame.IsComeplelteAOEGuide 查 18），巨兽 22-24，飞怪 25-27，AOE 怪 28-36；
// 各引导“已完成”查的是它的 End 步。
public enum NewbieOccurType
{
    UPGRADE_Init = 16,
    UPGRADE_Start = 17,
    UPGRADE_End = 18,

    MOVE_Init = 19,
    MOVE_Start = 20,
    MOVE_End = 21,
    MOVE = MOVE_End,

    HUGE_Init = 22,
    HUGE_Start = 23,
    HUGE_End = 24,
    HUGE_MONSTER = HUGE_End,

    AIR_COMBAT_Init = 25,
    AIR_COMBAT_Start = 26,
    AIR_COMBAT_End = 27,
    AIR_COMBAT = AIR_COMBAT_End,

    AOE_1_Init = 28,
    AOE_1_Start = 29,
    AOE_1_End = 30,
    AOE_2_Init = 31,
    AOE_2_Start = 32,
    AOE_2_End = 33,
    AOE_3_Init = 34,
    AOE_3_Start = 35,
    AOE_3_End = 36,
    AOE_MONSTER = AOE_3_End,
}
