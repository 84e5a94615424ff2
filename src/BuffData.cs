// BuffDataConfig 表的一行（BuffDataService 读入，BuffManager.GetBuff 使用）
public class BuffData
{
    public int ID;
    public BuffType buffType;
    //数值
    public float BuffAddValue;
    //概率
    public float BuffGaiLvValue;
    //持续时间
    public float BuffContinuTimes;
    //死亡时移除
    public bool isDieNeedKill;
    //过关时移除
    public bool isPassCheckPointNeedKill;
}
