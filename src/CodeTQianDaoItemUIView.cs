/*
 * Holds the inspector-assigned references for one sign-in item, in future, today and done
 * variants. Each variant has a parent node, a count label and a day label. The count and day
 * setters push the same formatted text into all three variants, so switching nodes later needs no
 * rewrite. The four show methods each toggle one node on its own. The caller keeps the variants
 * mutually exclusive and decides when the today-done mark appears.
 */
using UnityEngine;
using BrireRel;
/// <summary>
/// 这个类是自动生成的代码，不要手动修改
/// </summary>
public class CodeTQianDaoItemUIView : BrireRel.ViewBase
{
    #region 未来节点

    /// <summary>
    ///     未来节点
    ///     父节点
    /// </summary>
    [Header("未来节点")] [CustomLabel("父节点", 0)] [SerializeField] private GameObject GobjFuture;

    /// <summary>
    ///     未来节点
    ///     数量文本
    /// </summary>
    [CustomLabel("数量文本", 0)] [SerializeField] private UILabel LabCountFuture;

    /// <summary>
    ///     未来节点
    ///     天数文本
    /// </summary>
    [CustomLabel("天数文本", 0)] [SerializeField] private UILabel LabDayFuture;

    #endregion

    #region 今日节点

    /// <summary>
    ///     今日节点
    ///     父节点
    /// </summary>
    [Header("今日节点")] [CustomLabel("父节点", 0)] [SerializeField] private GameObject GobjToday;

    /// <summary>
    ///     今日节点
    ///     已完成标识
    /// </summary>
    [CustomLabel("已完成标识", 0)] [SerializeField] private GameObject GobjTodayDone;

    /// <summary>
    ///     今日节点
    ///     数量文本
    /// </summary>
    [CustomLabel("数量文本", 0)] [SerializeField] private UILabel LabCountToday;

    /// <summary>
    ///     今日节点
    ///     天数文本
    /// </summary>
    [CustomLabel("天数文本", 0)] [SerializeField] private UILabel LabDayToday;

    #endregion

    #region 完成节点

    /// <summary>
    ///     完成节点
    ///     父节点
    /// </summary>
    [Header("完成节点")] [CustomLabel("父节点", 0)] [SerializeField] private GameObject GobjDone;

    /// <summary>
    ///     完成节点
    ///     数量文本
    /// </summary>
    [CustomLabel("数量文本", 0)] [SerializeField] private UILabel LabCountDone;

    /// <summary>
    ///     完成节点
    ///     天数文本
    /// </summary>
    [CustomLabel("天数文本", 0)] [SerializeField] private UILabel LabDayDone;

    #endregion

    public void SetLabCount(int count)
    {
        string countText = string.Format("x{0}", count);
        // The labels are called with the text only, so a count of 1 goes through the same call as
        // any larger count. For example, 1 produces "x1" on all three labels.
        LabCountDone.SetTextEx(countText);
        LabCountToday.SetTextEx(countText);
        LabCountFuture.SetTextEx(countText);
    }

    public void SetLabDay(int count)
    {
        // The localized "HoliDaySign_DayIndex" string is used as the format, with count
        // substituted at {0}. A translation without a valid placeholder would make string.Format
        // throw.
        string dayText = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex"), count);
        LabDayDone.SetTextEx(dayText);
        LabDayToday.SetTextEx(dayText);
        LabDayFuture.SetTextEx(dayText);
    }

    /// <summary>
    /// Only this node's active state changes here. The other variants keep whatever state they had.
    /// </summary>
    public void ShowGobjDone(bool show)
    {
        GobjDone.SetActiveEx(show);
    }

    public void ShowGobjToday(bool show)
    {
        GobjToday.SetActiveEx(show);
    }

    public void ShowGobjTodayDone(bool show)
    {
        GobjTodayDone.SetActiveEx(show);
    }

    public void ShowGobjFuture(bool show)
    {
        GobjFuture.SetActiveEx(show);
    }
}
