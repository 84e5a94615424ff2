/*
 * Loads the SXSuiPianConfig table into a static dictionary keyed by material ID and looks up rows
 * by that ID. Inite must run before GetZBFenJieData.
 */
using BrireRel;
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
        DicSXSuiPianData = new Dictionary<string, SXSuiPianConfigData>();
        ConfigTool.LoadConfig("SXSuiPianConfig", (string[] columns) =>
        {
            int index = 0;
            SXSuiPianConfigData data = new SXSuiPianConfigData();
            // Columns are read in a fixed order: ID, grade, currency gained, cost type, cost
            // count. A later row with the same ID overwrites the earlier one.
            data.SXSuiPianID = columns[index++];
            data.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[index++]);
            data.FenJieGetCJBiCount = FaLaoHuHang.JiaFaLao(columns[index++]);
            data.FenJieCostType = columns[index++];
            data.FenJieCostCount = FaLaoHuHang.JiaFaLao(columns[index++]);
            DicSXSuiPianData[data.SXSuiPianID] = data;
        });
    }

    public static Dictionary<string, SXSuiPianConfigData> GetSXSuiPianConfigAllDatas()
    {
        // Each call reloads the table and replaces the dictionary.
        InitSXSuiPianConfigData();
        return DicSXSuiPianData;
    }

    public static SXSuiPianConfigData GetZBFenJieData(string sxSuiPianGoodID)
    {
        DicSXSuiPianData.TryGetValue(sxSuiPianGoodID, out var data);
        return data;
    }
}
