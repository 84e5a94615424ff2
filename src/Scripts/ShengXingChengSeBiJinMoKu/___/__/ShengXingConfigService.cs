using System.Collections.Generic;

/// <summary>
/// 升星配置数据
/// </summary>
public static class ShengXingConfigService
{
    static Dictionary<string, Dictionary<int, ShengXingPeiZhiData> > DicXingPinXingJiData;

    public static void Inite()
	{
        InitShengXingConfigData();
    }

    static void InitShengXingConfigData()
    {

    }

    public static ShengXingPeiZhiData GetShengXingData(string ID, string Xingji)
    {
        return null;
    }
}
