/*
 * Contract for sign-in. After loading prizes, a seven-day mode and a monthly mode each check
 * whether today can be signed and record a sign-in. It also keeps running totals, a month-change
 * check, and consecutive-day counters per weapon id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface JinxSignInService
{
    void LoadSignInPrize();

    IList<SignInPrize> GetAllSignInPrize();

    IList<SignInPrize> GetCurrentSevenDaysModeSignPrize();

    bool GetSevenDaysModeTodayIsCanSignIn();

    int GetSevenDaysModeSignInTotalDays();

    void SetSevenDaysModeSignIn();

    int GetDaysOfCurrentMounth();

    int GetSignInTotalDay();

    int GetTodayDate();

    bool GetMonthModeTodayIsCanSignIn();

    bool GetMonthModeTargetDayIsSignIn(int targetDay);

    void SetMonthlyModeSignIn();

    void CheckMonthChange();
    
    int GetNewSignInTotalDays();

    void AddNewSignInTotalDays();

    bool CanSigUp();

    void AddLianxuSigninDays(int WeaponID);

    int GetLianxuSigninDays(int WeaponID);

    void AddLianXuLogInDays();
}
