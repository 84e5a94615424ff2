/// <summary>
/// 枚举类不要删除，因为在JinxEventSelectionManager.cs相应位置有定义按钮
/// </summary>

public enum JinxEventStatus
{
    /// <summary>
    /// Values are explicit from 0 to 5, so stored or compared numbers keep their meaning.
    /// </summary>
    PRE_OPEN = 0,
    CLOSED = 1,
    NOT_IN_WINDOW = 2,
    OPEN = 3,
    DELETE = 4,
    NONE = 5
}
