// 新手引导提示说明（ICON_COMP_TYPE.DESC）下文字的下标：DLABLE 用于方向图标，NLABLE/LABLE 用于其它图标
public enum ICON_DESC_TYPE
{
    DLABLE,
    NLABLE,
    LABLE,
}
