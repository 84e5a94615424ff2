/*
 * Adds a LimitTimes string to the inherited HuoBiCount sale config.
 */
using Newtonsoft.Json;

public class HeiDongLimitCuXiaoConfig : HeiDongCuXiaoConfigBase
{
    public string LimitTimes;
}
