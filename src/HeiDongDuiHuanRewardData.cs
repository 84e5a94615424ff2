/// <summary>
/// Pairs an original JinxReward with the reward it is changed into; the constructor stores both
/// references exactly as passed.
/// </summary>
public class HeiDongDuiHuanRewardData
{
    public JinxReward OriginalReward;

    public JinxReward ChangeReward;

    public HeiDongDuiHuanRewardData(JinxReward originalReward,JinxReward changeReward)
    {
        OriginalReward = originalReward;

        ChangeReward = changeReward;
    }
}
