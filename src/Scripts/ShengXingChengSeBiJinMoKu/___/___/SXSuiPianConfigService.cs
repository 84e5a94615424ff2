using System.Collections.Generic;

/// <summary>
/// 材料配置数据
/// </summary>
public static class SXSuiPianConfigService
{
    static Dictionary<string, SXSuiPianConfigData> DicSXSuiPianData;

    public static void Inite()
	{
        InitSXSuiPianConfigData();
    }

    static void InitSXSuiPianConfigData()
	{

    }

    public static Dictionary<string, SXSuiPianConfigData> GetSXSuiPianConfigAllDatas()
    {
        InitSXSuiPianConfigData();
        return DicSXSuiPianData;
    }

    public static SXSuiPianConfigData GetZBFenJieData(string sxSuiPianGoodID)
    {

        return default;
    }
}
