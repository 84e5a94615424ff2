/// <summary>
/// 点券价格表 CfgDianJuan 的一行（QiaoYeBiManager 读入）
/// </summary>
public class LocDianQuanData
{
    public string Id;
    public string GoodsType;
    //界面上显示的点券数
    public int UiDianJuanCount;
    //加密后的点券数
    public string DianJuanCount;
}
