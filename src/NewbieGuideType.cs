// 战斗内说明类引导的编号（GuideIntroATKMonsterBLOOD；与 VwFabs4TriggerGuide、NewbieGuideUIManager 里的 14 相同）
public enum NewbieGuideType
{
    //NewbieGuideService.GUIDE_GAME_TOTAL_INTRO_ATK
    NEWBIEGUIDE_ATK = 14,
}
