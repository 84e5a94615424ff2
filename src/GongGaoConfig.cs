/*
 * One announcement entry, with an id, target channels and a 12-hour end time set in the inspector.
 * UTCEndTime turns that time into UTC and CanShow compares it with now. ShowGongGao marks an
 * unread entry as read when it is shown while active in the hierarchy, lowers the shared unread
 * count and saves the read ids.
 */
using System;
using UnityEngine;

public class GongGaoConfig : MonoBehaviour
{
    [SerializeField] private string m_Id;
    
    [SerializeField] private GongGaoChannel m_Channel = GongGaoChannel.Android | GongGaoChannel.iOS | GongGaoChannel.Android_Global | GongGaoChannel.iOS_Global;

    [SerializeField, Min(1970)] private int m_Year = 2025;
    
    [SerializeField, Min(1)] private int m_Month = 1;
    
    [SerializeField, Min(1)] private int m_Day = 1;
    
    [SerializeField, Min(0)] private int m_Hour = 0;
    
    [SerializeField] private HourType m_HourType = HourType.AM;

    private int Year => m_Year;
    private int Month => m_Month;
    private int Day => m_Day;
    private int Hour => m_Hour;

    public void ShowGongGao(bool show)
    {
        gameObject.SetActive(show);
        // Once the id is added, IsNew returns false, so the count drops only on the first such
        // show.
        if (show && IsNew() && gameObject.activeInHierarchy)
        {
            BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.Value--;
            BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds.Add(m_Id);
            // Saves all read ids as one comma-joined string.
            FileSystem.WriteAllTextAsync(GongGaoDataManager.GongGaoReadIdsFileName, string.Join(",",
                BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds));
        }
    }
    
    public bool CanShow()
    {
        if (m_Channel.HasFlag(GongGaoChannel.Android_Global))
        {
            return UTCEndTime().Ticks > DateTime.UtcNow.Ticks;
        }
        return false;
    }
    
    public bool IsNew()
    {
        return !BrireRel.SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds.Contains(m_Id);
    }

    public DateTime UTCEndTime()
    {
        int year = Year;
        int month = Month;
        int day = Day;
        // PM maps hour h to h % 12 + 12, so 3 PM becomes 15 and 12 PM stays 12. AM uses the hour
        // as entered.
        int hour = m_HourType == HourType.AM ? Hour : Hour % 12 + 12;
        // The entered time is read as UTC+8 and moved back 8 hours, so 9 AM becomes 01:00 UTC.
        return new DateTime(year, month, day, hour, 0, 0, DateTimeKind.Utc).AddHours(-8);
    }
    
    private enum HourType
    {
        AM = 0,
        PM = 1
    }
}
