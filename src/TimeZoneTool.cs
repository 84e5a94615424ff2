/// <summary>时区时间</summary>
public static class TimeZoneTool
{
    /// <summary>加密存放的服务器时间（Ticks，见 JinxServerTimeServiceImpl.GetCurSvDateTime）转回 Ticks</summary>
    public static long GetTimeZonesTime(string svTime)
    {
        // Decodes straight to ticks; this method applies no time-zone offset.
        return FaLaoHuHang.JieFaLaoChang(svTime);
    }
}
