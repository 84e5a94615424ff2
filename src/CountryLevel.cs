// 玩家所在国家/地区的等级（JinxUserInfoServiceImpl 按名字加密保存，读取时按名字解析，缺省为第一项 A；C 为看广告的地区）
public enum CountryLevel
{
    A,
    B,
    C,
    Unknown,
}
