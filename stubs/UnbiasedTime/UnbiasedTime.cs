// Stand-in for the Unbiased Time plug-in (UnbiasedTime), with the members the game added to it: the device's clock
// as the game reads it (Now, local time), the 1970 epoch in UTC and in local ticks, and a server timestamp in
// milliseconds turned back into local time. There is no native uptime source here, so Now is the system clock.

using System;

public class UnbiasedTime
{
    static UnbiasedTime instance;

    public static UnbiasedTime Instance => instance ??= new UnbiasedTime();

    public readonly long m_defTickUtc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
    public readonly long m_defTickLoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().Ticks;

    public DateTime Now() => DateTime.Now;

    public DateTime ToSvTime(long svMilliseconds) => new DateTime(m_defTickLoc + svMilliseconds * TimeSpan.TicksPerMillisecond, DateTimeKind.Local);
}
