/*
 * Sets fixed timing and cost values once, in the constructor, and exposes them as read-only
 * strings. Each value goes through JiaFaLao first.
 */
using System;

public class XunBaoGuaJiConfig
{
    public XunBaoGuaJiConfig()
    {
        float timeBase = 8000;
        float timeBase1 = 2f;
        float timeBase2 = 16f;
        // 8000 / 2 gives 4000 before the Int64 conversion.
        JianGeTime = (Convert.ToInt64(timeBase/timeBase1)).JiaFaLao();
        // Twenty seconds becomes 20000 milliseconds.
        FeverKeepTime = Convert.ToInt64(TimeSpan.FromSeconds(20f).TotalMilliseconds).JiaFaLao();
        // 8000 / 16 gives 500.
        FeverJianGeTime = (Convert.ToInt64(timeBase/timeBase2)).JiaFaLao();
        // One minute becomes 60000 milliseconds.
        FeverTenKeepTime= Convert.ToInt64(TimeSpan.FromMinutes(1f).TotalMilliseconds).JiaFaLao();
        TiLiCost = 5.JiaFaLao();
    }
    public string JianGeTime { get; }
    
    public string FeverKeepTime { get; }
    
    public string FeverJianGeTime { get; }
    
    public string TiLiCost { get; }
    
    public string FeverTenKeepTime { get; }
}
