// 倒计时文本的显示格式（倒计时视图在 Inspector 上选择）；None 为不显示
public enum DaoJiShiShowType
{
    None,
    Default,
    HH_MM_SS,
    MM_SS,
    SS,
    SS_000,
    SSS_000,
    SSS_00,
}
