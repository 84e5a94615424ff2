// 新手引导提示图标下子物体的下标（NewbieGuideUIManager 用 GetChild 取）
public enum ICON_COMP_TYPE
{
    HINT,
    DESC,
}
