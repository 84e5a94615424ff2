/// <summary>
/// 主界面依次推送的礼包（HomeLiBaoConfigService 按顺序串成链，JinxLiBaoSaveDataService 记下当前推到哪一个）
/// </summary>
public class JinxHomeShowLiBaoData
{
    public int LiBaoID;
    public MarketSaleType MarketSaleType;
    public string MarketSaleID;
    //弹窗预制体名（UI/HomeLimitSale/ 下）
    public string PreName;
    //主界面礼包按钮的下标
    public int HomeBtnIndex;
    //展示的套装、发型、武器（武器为 "0" 时不带武器）
    public string EquipID;
    public string HairID;
    public string WeaponID;
    public JinxHomeShowLiBaoData Next;
}
