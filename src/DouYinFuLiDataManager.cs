/*
 * 抖音小游戏福利管理器
 */
 
using PreviewLabs;
using BrireRel;


public class DouYinFuLiDataManager:SingleTon<DouYinFuLiDataManager>
{
     /// <summary>
     /// All four start true and are replaced from stored values in OnInitService, so reads before
     /// that report true.
     /// </summary>
     private BindableProperty<bool> mTodaySanBuRewardIsGot = new BindableProperty<bool>(true);
     private BindableProperty<bool> mTodayLuPingRewardIsGot = new BindableProperty<bool>(true);
     private BindableProperty<bool> mZhuoMianRewardIsGot = new BindableProperty<bool>(true);
     private BindableProperty<bool> mIsAddDesktop = new BindableProperty<bool>(true);

     // 支持其他方式打开游戏入口(侧边栏)
     public static bool IsSuppurCeBianLan => false;
     // 支持录屏功能
     public static bool IsSuppurLuPing;

     /// <summary>
     /// Evaluated on every read, and it may rewrite the stored share flag because IsShareToday
     /// writes whenever its time check passes.
     /// </summary>
     public bool IsFinishLuPingShare => IsShareToday();
     /// <summary>
     /// Only the two launch handlers below set this, and only to true; nothing here sets it back to
     /// false.
     /// </summary>
     public BindableProperty<bool> IsFromCeBianLan = new BindableProperty<bool>(true);
     string Key_TodaySanBuRewardIsGot = GMKeys.K_DYFL_IGSR;
     string Key_IsShareToday = GMKeys.K_DYFL_IST;
     string Key_TodayLuPingRewardIsGot = GMKeys.K_DYFL_IGLR;
     string Key_IsAddedDesktop = GMKeys.K_DYFL_IAD;
     string Key_ZhuoMianRewardIsGot = GMKeys.K_DYFL_IGDR;
 
 
     /// <summary>
     /// Reading the timed flags here can also reset them, since each getter stores a fresh
     /// timestamp and false when its time check passes.
     /// </summary>
     public override void OnInitService()
     {
          mTodaySanBuRewardIsGot.Value = TodaySanBuRewardIsGot();
          mTodayLuPingRewardIsGot.Value = TodayLuPingRewardIsGot();
          mZhuoMianRewardIsGot.Value = ZhuoMianRewardIsGot();
          mIsAddDesktop.Value = IsAddedDesktop();
     }

     /// <summary>
     /// Each Register/Unregister pair forwards to the property's AddEvent/RemoveEvent, so a caller
     /// should unregister the same delegate it registered.
     /// </summary>
     public void RegisterTodaySanBuRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mTodaySanBuRewardIsGot.AddEvent(callback);
     }

     public void UnregisterTodaySanBuRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mTodaySanBuRewardIsGot.RemoveEvent(callback);
     }
     
     public void RegisterTodayLuPingRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mTodayLuPingRewardIsGot.AddEvent(callback);
     }

     public void UnregisterTodayLuPingRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mTodayLuPingRewardIsGot.RemoveEvent(callback);
     }
     
     public void RegisterZhuoMianRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mZhuoMianRewardIsGot.AddEvent(callback);
     }

     public void UnregisterZhuoMianRewardIsGotEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mZhuoMianRewardIsGot.RemoveEvent(callback);
     }
     
     public void RegisterIsAddDesktopEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mIsAddDesktop.AddEvent(callback);
     }

     public void UnregisterIsAddDesktopEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          mIsAddDesktop.RemoveEvent(callback);
     }
     
     public void RegisterIsFromCeBianLanEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          IsFromCeBianLan.AddEvent(callback);
     }

     public void UnregisterIsFromCeBianLanEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callback)
     {
          IsFromCeBianLan.RemoveEvent(callback);
     }

     void MinigameLuanch(System.Collections.Generic.Dictionary<string, string> param)
     {
          string launchFrom, location;
          // Both keys must exist and match exactly; a missing key or any other value leaves the
          // flag unchanged.
          if(param.TryGetValue("launchFrom",out launchFrom)&&param.TryGetValue("location",out location)&&launchFrom == "homepage"&&location == "sidebar_card")
          {
               IsFromCeBianLan.Value = true;
          }
     }

     void MinigameOnShow(System.Collections.Generic.Dictionary<string, object> param)
     {
          object launchFrom, location;
          // Same test as MinigameLuanch but on object values; the casts throw if either value is
          // not a string.
          if(param.TryGetValue("launchFrom",out launchFrom)&&param.TryGetValue("location",out location)&&(string)launchFrom == "homepage"&&(string)location == "sidebar_card")
          {
               IsFromCeBianLan.Value = true;
          }
     }
     
     ITimeService timeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

     /// <summary>
     /// Example: with no stored timestamp, or when IsAfterLastTime is true for the key, it stamps
     /// the time, stores false and returns false; otherwise it returns what SetIsShareToday last
     /// stored. TodaySanBuRewardIsGot and TodayLuPingRewardIsGot follow the same pattern.
     /// </summary>
     private bool IsShareToday()
     {
          if (!timeService.isHasLastDateTimeKey(Key_IsShareToday) || timeService.IsAfterLastTime(Key_IsShareToday))
          {
               timeService.SetLastDateTime(Key_IsShareToday);
               SunnyPlayerPrefs.SetBool(Key_IsShareToday, false);
               return false;
          }else
          {
               return SunnyPlayerPrefs.GetBool(Key_IsShareToday);
          }
     }

     /// <summary>
     /// Writes only the stored flag; no bindable property mirrors it, so no event fires.
     /// </summary>
     public void SetIsShareToday()
     {
          SunnyPlayerPrefs.SetBool(Key_IsShareToday, true);
     }

     /// <summary>
     /// There is no time check, so once set, this flag stays true across sessions.
     /// </summary>
     private bool IsAddedDesktop()
     {
          return SunnyPlayerPrefs.GetBool(Key_IsAddedDesktop);
     }

     /// <summary>
     /// Updates the property and then persists it, so listeners and storage agree.
     /// </summary>
     public void SetIsFinishAddedDesktop()
     {
          mIsAddDesktop.Value = true;
          SunnyPlayerPrefs.SetBool(Key_IsAddedDesktop, true);
     }
     
     private bool TodaySanBuRewardIsGot()
     {
          if (!timeService.isHasLastDateTimeKey(Key_TodaySanBuRewardIsGot) || timeService.IsAfterLastTime(Key_TodaySanBuRewardIsGot))
          {
               timeService.SetLastDateTime(Key_TodaySanBuRewardIsGot);
               SunnyPlayerPrefs.SetBool(Key_TodaySanBuRewardIsGot, false);
               return false;
          }else
          {
               return SunnyPlayerPrefs.GetBool(Key_TodaySanBuRewardIsGot);
          }
     }

     /// <summary>
     /// Sets the property and the stored flag together; when the time check next passes, the stored
     /// value returns to false.
     /// </summary>
     public void SetTodaySanBuRewardIsGot()
     {
          mTodaySanBuRewardIsGot.Value = true;
          SunnyPlayerPrefs.SetBool(Key_TodaySanBuRewardIsGot, true);
     }
     
     private bool TodayLuPingRewardIsGot()
     {
          if (!timeService.isHasLastDateTimeKey(Key_TodayLuPingRewardIsGot) || timeService.IsAfterLastTime(Key_TodayLuPingRewardIsGot))
          {
               timeService.SetLastDateTime(Key_TodayLuPingRewardIsGot);
               SunnyPlayerPrefs.SetBool(Key_TodayLuPingRewardIsGot, false);
               return false;
          }else
          {
               return SunnyPlayerPrefs.GetBool(Key_TodayLuPingRewardIsGot);
          }
     }

     public void SetTodayLuPingRewardIsGot()
     {
          mTodayLuPingRewardIsGot.Value = true;
          SunnyPlayerPrefs.SetBool(Key_TodayLuPingRewardIsGot, true);
     }
     
     /// <summary>
     /// Like the desktop flag, this one has no time-based reset here.
     /// </summary>
     private bool ZhuoMianRewardIsGot()
     {
          return SunnyPlayerPrefs.GetBool(Key_ZhuoMianRewardIsGot);
     }

     public void SetZhuoMianRewardIsGot()
     {
          mZhuoMianRewardIsGot.Value = true;
          SunnyPlayerPrefs.SetBool(Key_ZhuoMianRewardIsGot, true);
     }
}
