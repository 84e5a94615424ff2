// 新手引导方向图标下动画物体的下标
public enum ICON_ANIM_TYPE
{
    /// <summary>
    /// Value 0, so the animated object is read at child index 0.
    /// </summary>
    ANIM,
}
