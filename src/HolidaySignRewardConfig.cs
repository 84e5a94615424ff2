/// <summary>
/// One row of the holiday sign-in reward table: a day index with a normal reward and a big reward.
/// </summary>
public class HolidaySignRewardConfig
{

    public int DayIndex;   //天数
    public JinxReward NormalReward;
    public JinxReward BigReward;

    public HolidaySignRewardConfig()
    {
        
    }

}
