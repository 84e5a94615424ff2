/*
 * Shows a countdown as a slider fill and a text label. Remaining seconds are formatted according
 * to the serialized display type, either as seconds with hundredths or as hours, minutes and
 * seconds.
 */
using UnityEngine;
using BrireRel;
/// <summary>
///道具倒计时
/// </summary>
public class DaoJiShiView : ViewBase
{
    /// <summary>
    ///滑动条（道具倒计时）
    /// </summary>
    [SerializeField]
    UISlider DaoJiShiSlider;
    /// <summary>
    /// 道具倒计时Label
    /// </summary>
    [SerializeField]
    UILabel DaoJishiLabel;

    [SerializeField]
    private DaoJiShiShowType CurDaoJiShiType;

    string SecondText;

    string HaoMiaoText;

    string MiniterText;

    string HourText;



    public void SetDaoJishiSlider(float Value)
    {
        DaoJiShiSlider.value = Value;
    }

    public void SetDaoJishiText(float LeftScondTimes)
    {
        DaoJishiLabel.SetTextEx(GetShowDaoJiShiText(LeftScondTimes));
    }

    public DaoJiShiShowType GetDaoJiShiType()
    {
        return CurDaoJiShiType;
    }

    private string GetShowDaoJiShiText(float LeftScondTimes)
    {
        // For 12.345 seconds this yields "12" and 34 hundredths, shown as "12:34".
        if (CurDaoJiShiType == DaoJiShiShowType.SS_000)
        {
            SecondText = Get2weiShuShowTime((int)LeftScondTimes);

            // Only the fractional part is kept, truncated to hundredths rather than rounded.
            int HaoMiao = (int)((LeftScondTimes - (int)LeftScondTimes) * 100);

            HaoMiaoText = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", HaoMiao);

            return SecondText + ":" + HaoMiaoText;
        }
        else if(CurDaoJiShiType == DaoJiShiShowType.HH_MM_SS)
        {
            
            int HourTime = (int)LeftScondTimes / 3600;

            HourText = Get2weiShuShowTime(HourTime);

            // For 3725 seconds, 3725/3600 gives 1 hour, 125/60 gives 2 minutes and 3725%60 gives 5
            // seconds, shown as "01:02:05".
            int MiniterTime = (int)((LeftScondTimes % 3600) / 60);

            MiniterText = Get2weiShuShowTime(MiniterTime);

            int SecondTime = (int)(LeftScondTimes % 60);

            SecondText = Get2weiShuShowTime(SecondTime);

            return HourText+":"+ MiniterText+":"+ SecondText;
          
        }

        // Any other type, such as None, shows empty text.
        return "";
    }

    public string Get2weiShuShowTime(int Value)
    {
        // Each field is capped at two digits, so 120 hours still shows "99".
        if(Value >= 99)
        {
            return string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", 99);
        }
        return string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", Value);
    }
}
