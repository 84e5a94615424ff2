/*
 * Formats a remaining-time value and shows it in a label, with a progress slider beside it. The
 * caller passes the remaining time as ticks, and _curDaoJiShiType picks one of six text layouts.
 * Both methods that build text or move the slider are virtual, so subclasses can replace them.
 */
using BrireRel;
using UnityEngine;

public class GongChangJiShiSliderView : ViewBase
{
    [SerializeField] private UISlider _sliderJinDuTiao;

    [SerializeField] private UILabel _labDaoJiShi;

    [SerializeField] private DaoJiShiShowType _curDaoJiShiType;

    
    /// <summary>
    /// These fields are protected so an override of GetShowDaoJiShiText can read them. Each call
    /// overwrites them, and in the HH_MM_SS and Default layouts leftSecond ends up holding only the
    /// seconds within the minute.
    /// </summary>
    protected int LeftintHour;
    protected int LeftintMin;
    protected int leftSecond;
    protected int leftHaoMiao;
    

    public void SetDaoJiShiLabel(long Ticks)
    {
        var CurLabText = GetShowDaoJiShiText(Ticks);
        
        _labDaoJiShi.SetTextEx(CurLabText);
    }

    public virtual void SetJinDuSlider(float Value)
    {
        _sliderJinDuTiao.SetValueEx(Value);
    }
    
    protected virtual string GetShowDaoJiShiText(long Ticks)
    {
        // A tick is 100 ns, so dividing by 10000 gives milliseconds. The int cast only fits values
        // up to int.MaxValue ms, about 24.8 days.
        int totalms = (int)(Ticks / 10000);
        leftSecond = totalms / 1000;

        // Example with Ticks = 754,560,000, which is 75,456 ms and 75 s: SS_000 gives "75:456",
        // SSS_000 "75:456", HH_MM_SS "00:01:15", SSS_00 "75:45" (456/10 = 45), Default "01:15", SS
        // "75".
        if (_curDaoJiShiType == DaoJiShiShowType.SS_000)
        {
            leftHaoMiao = totalms % 1000;
            return Get2weiShuShowTime(leftSecond) + ":" + StringTool.Format("{0:D3}", leftHaoMiao);
        }
        else if (_curDaoJiShiType == DaoJiShiShowType.SSS_000)
        {
            leftHaoMiao = totalms % 1000;
            return leftSecond.ToStringEX() + ":" + StringTool.Format("{0:D3}", leftHaoMiao);
        }
        else if (_curDaoJiShiType == DaoJiShiShowType.HH_MM_SS)
        {
            LeftintHour = leftSecond / 3600;
            LeftintMin = (leftSecond % 3600) / 60;
            leftSecond = leftSecond % 60;

            return Get2weiShuShowTime(LeftintHour) + ":" + Get2weiShuShowTime(LeftintMin) + ":" +
                   Get2weiShuShowTime(leftSecond);
        }
        else if (_curDaoJiShiType == DaoJiShiShowType.SSS_00)
        {
            leftHaoMiao = totalms % 1000;
            return leftSecond.ToStringEX() + ":" + StringTool.Format("{0:D2}", leftHaoMiao / 10);
        }
        else if (_curDaoJiShiType == DaoJiShiShowType.Default)
        {
            LeftintMin = leftSecond / 60;
            leftSecond = leftSecond % 60;

            return Get2weiShuShowTime(LeftintMin) + ":" +
                   Get2weiShuShowTime(leftSecond);
        }
        else if (_curDaoJiShiType == DaoJiShiShowType.SS)
        {
            return Get2weiShuShowTime(leftSecond) ?? "";
        }
        
        // Any layout not listed yields an empty label.
        return "";
    }

    /// <summary>
    /// Pads to two digits and caps at 99. For example, 7 becomes "07", and 125 becomes "99", so an
    /// SS display of 125 seconds reads "99".
    /// </summary>
    private string Get2weiShuShowTime(int Value)
    {
        if (Value >= 99)
        {
            return StringTool.Format("{0:D2}", 99);
        }

        return StringTool.Format("{0:D2}", Value);
    }
}
