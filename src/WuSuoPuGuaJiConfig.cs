/*
 * Holds fixed timing values as encoded strings: gaps of 2000 and 1000, and keep times of 10
 * minutes and 1 minute turned into 600000 and 60000 milliseconds.
 */
using System;
public class WuSuoPuGuaJiConfig
{
    public string JianGeTime { get; }
    public string FeverKeepTime { get; }
    public string FeverJianGeTime { get; }
    public string TenKeepTime { get; }
    public string TenJianGeTime { get; }

    public WuSuoPuGuaJiConfig()
    {
        JianGeTime = 2000f.JiaFaLao();

        FeverKeepTime = Convert.ToInt64(TimeSpan.FromMinutes(10).TotalMilliseconds).JiaFaLao();
        FeverJianGeTime = 1000f.JiaFaLao();

        TenKeepTime = Convert.ToInt64(TimeSpan.FromMinutes(1).TotalMilliseconds).JiaFaLao();
        TenJianGeTime = 1000f.JiaFaLao();
    }
  
}
