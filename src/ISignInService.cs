/*
 * Sign-in contract with two tracks. The seven-day mode has its own total-day counter with add and
 * reset, plus sign and collect steps. The monthly track in the region has a day count, sign, a
 * month-change check and collect.
 */
using System.Collections.Generic;
using UnityEngine;


public interface ISignInService
{
    //读取签到信息
    void LoadSignInPrize();

    //拿到所有签到列表
    IList<SignInPrize> GetAllSignInPrize();

    //拿到7天签到列表
    IList<SignInPrize> GetCurrentSevenDaysModeSignPrize();

    //今天是否7天签到
    bool GetSevenDaysModeTodayIsSignIn();

    //七天签到的总天数
    int GetSevenDaysModeSignInTotalDays();

    //累计一天
    void AddSevenDaysModeSignInTotalDays();

    //重置七天签到记录
    void ResetSevenDaysModeSignInTotalDays();

    //确认签到
    void SetSevenDaysModeSignIn();

    //领取当天的7天签到奖励
    void CollectSevenDaysModeSignPrize();

    #region 签到
    //当前月份总共的天数
    int GetDaysOfCurrentMounth();

    //签到的总天数
    int GetSignInTotalDay();

    //设置签到
    void SetSignIn();

    //如果月份发生变化
    void CheckMonthChange();

    //领取签到奖励
    void CollectSignPrize();
   
    #endregion
}
