/*
 * Boss countdown display. It formats a millisecond count as two two-digit fields, seconds and
 * hundredths, and sets a progress slider.
 */
using UnityEngine;
using BrireRel;
public class JXDGBossDaoJiShiView : ViewBase
{
    [SerializeField] private UILabel _labDaoJiShi;
    [SerializeField] private UISlider _sliderDaoJiShi;

    protected int LeftintHour;
    protected int LeftintMin;
    protected int leftSecond;
    protected int leftHaoMiao;


    #region 外部调用
    /// <summary>
    /// 设置倒计时文本
    /// </summary>
    /// <param name="LeftHaoMiao"></param>
    public void SetDaoJiShiLabel(long LeftHaoMiao)
    {
        _labDaoJiShi.SetTextEx(GetShowDaoJiShiText(LeftHaoMiao));
    }
    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="value"></param>
    public void SetDaoJiShiSlider(float value)
    {
        _sliderDaoJiShi.SetValueEx(value);
    }

    #endregion

    #region 显示时间处理


    protected virtual string GetShowDaoJiShiText(long haomiao)
    {

        // For 12345 ms, 12345 / 1000 gives 12 seconds and (12345 % 1000) / 10 gives 34 hundredths,
        // shown as 12:34.
        leftSecond = (int)(haomiao / 1000);
        leftHaoMiao = (int)(haomiao % 1000) / 10;
        return Get2weiShuShowTime(leftSecond) + ":" + Get2weiShuShowTime(leftHaoMiao);
    }

    private string Get2weiShuShowTime(int Value)
    {
        // Values of 99 or more are shown as 99, so 150000 ms reads 99:00.
        if (Value >= 99)
        {
            return StringTool.Format("{0:D2}", 99);
        }
        return StringTool.Format("{0:D2}", Value);
    }
    #endregion
}
