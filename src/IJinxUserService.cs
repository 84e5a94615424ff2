/// <summary>
/// Declares per-user get and set pairs: a local ID, an open key that can be read or deleted, push,
/// grade and YINSI boolean flags, a long tick for the last grade display with a check for whether
/// it was set, and DeleteAll.
/// </summary>
public interface IJinxUserService
{
    string GetUserLocalID();
    string GetUserPlayerprefsOpenKey();
    void DeleteUserPlayerprefsOpenKey();
    void SetCanSendPushRequist(bool _canSend);
    bool GetCanSendPushRequist();
    void SetGradeIsPushed(bool _canGrade);
    bool GetGradeIsPushed();
    void SetYINSIIsPushed(bool _canGetYS);
    bool GetYinSiIsPushed();
    void DeleteAll();
    long GetLastShowGradeTime();
    bool IsSetLastShowGradeTime();

    void SetLastShowGradeTime(long tick);
    void SetGradeIsJumped(bool _isJumped);
    bool GetGradeIsJumped();
    void SetGradeCanPushInHome(bool _canGrade);
    bool GetGradeCanPushInHome();

}
