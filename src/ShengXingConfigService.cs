/*
 * Loads the ShengXingConfig table into a static two-level dictionary, keyed by part ID and then by
 * star level, and looks up one row using both keys. Inite must run before GetShengXingData.
 */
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
        DicXingPinXingJiData = new Dictionary<string, Dictionary<int, ShengXingPeiZhiData>>();
        ConfigTool.LoadConfig("ShengXingConfig", (string[] columns) =>
        {
            int index = 0;
            ShengXingPeiZhiData data = new ShengXingPeiZhiData();
            data.ZBPartID = columns[index++];
            data.XingJi = IntTool.Parse(columns[index++]);
            data.FenShuJiaCheng = FaLaoHuHang.JiaFaLao(columns[index++]);
            data.ShengXingNeedCL = new List<ShengXingNeedCaiLiaoData>();
            // The material column holds id,count pairs separated by ';'. For example, "A,3;B,5"
            // gives two entries, A with 3 and B with 5.
            foreach (string caiLiao in columns[index++].Split(';'))
            {
                string[] idAndCount = caiLiao.Split(',');
                data.ShengXingNeedCL.Add(new ShengXingNeedCaiLiaoData()
                {
                    SXSuiPianGoodListID = idAndCount[0],
                    Count = FaLaoHuHang.JiaFaLao(idAndCount[1])
                });
            }
            data.FeiYongType = columns[index++];
            data.FeiYongShuLiang = FaLaoHuHang.JiaFaLao(columns[index++]);
            data.FenjieShuL = FaLaoHuHang.JiaFaLao(columns[index++]);

            // The inner dictionary for a part is created on that part's first row. A repeated pair
            // of part and star level overwrites the earlier row.
            if (!DicXingPinXingJiData.TryGetValue(data.ZBPartID, out var xingJiDatas))
            {
                xingJiDatas = new Dictionary<int, ShengXingPeiZhiData>();
                DicXingPinXingJiData.Add(data.ZBPartID, xingJiDatas);
            }
            xingJiDatas[data.XingJi] = data;
        });
    }

    public static ShengXingPeiZhiData GetShengXingData(string ID, string Xingji)
    {
        // Xingji arrives as text and is parsed with IntTool.Parse before the lookup. A missing
        // part or a missing level returns null.
        if (DicXingPinXingJiData.TryGetValue(ID, out var xingJiDatas) && xingJiDatas.TryGetValue(IntTool.Parse(Xingji), out var data))
        {
            return data;
        }
        return null;
    }
}
