// 新手引导提示图标的种类，值即 GuideBaseData 表里的图标编号和 GobjJiantou 下子物体的下标
// （InitializeGuideServiceData：1 左滑 2 右滑 3 上滑 4 下滑 5 文字说明）
public enum ICON_TYPE
{
    LEFT = 1,
    RIGHT = 2,
    UP = 3,
    DOWN = 4,
    SINGLE_PLAIN_TYPE = 5,
}
