// 盲盒宝箱的等级。盒子名末位数字减一按下标换算成它（JinxBlindBoxShopGetBoxListPage），表里按名字填写（BlindBoxServiceImpl）。
public enum BlindBoxLevel
{
    /// <summary>
    /// By order S is 0 and C is 3, so a name ending in 1 gives S.
    /// </summary>
    S,
    A,
    B,
    C,
}
