/*
 * One row of sign config: day number, normal and ChongZhi rewards, and an IsBig flag.
 */
using BrireRel;

public class SSQDConfig
{
    public int TianShu;

    public JinxReward PuTongJiangLi;

    public JinxReward ChongZhiJiangLi;

    public bool IsBig;
}
