// 工厂活动页面的页签（GongChangManager 切换页签）；None 为未选择
public enum GCHDYeQianType
{
    None,
    YuLan,
    DuiHuan,
    ShengChan,
    CuXiao,
}
