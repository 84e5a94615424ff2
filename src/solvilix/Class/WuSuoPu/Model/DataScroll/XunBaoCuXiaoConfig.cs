using BelmeRen.HuoDong.XunBaoWIndow;


public class XunBaoCuXiaoConfig : XunBaoCuXiaoConfigBase
{
    public string MaxSongTimes;
}
