/*
 * Singleton service that builds the sign event base config when the service initializes and
 * returns it on request. It also exposes a fixed travel unlock value of 4.
 */
using BrireRel;
using UnityEngine;

public class ElephontConfigService : SingleTon<ElephontConfigService>
{
    private int unlockTravel = 4;
    private ElephontSignBaseConfig baseConfig;

    public override void OnInitService()
    {
        InitBaseConfig();
    }

    private void InitBaseConfig()
    {
        baseConfig = new ElephontSignBaseConfig();
    }

    public ElephontSignBaseConfig GetBaseConfig()
    {
        // A call made before OnInitService only logs the error, and it still returns null.
        if (baseConfig == null)
        {
            Debug.LogError("未初始化配置表");
        }

        return baseConfig;
    }
    public int UnlockTravel()
    {
        return unlockTravel;
    }
}
