/// <summary>
/// Declares user profile get and set pairs for nickname, open ID, open key, pay token, pf, pf key
/// and portrait, plus getters for zone, icon name, session ID and session type, and a refresh call.
/// Every getter returns a string.
/// </summary>
public interface IUserService
{
    string GetUserNikeName();
    void SetUserNikeName(string str);
    string GetUserOpenID();
    void SetUserOpenID(string str);
    string GetUserOpenKey();
    void SetUserOpenKey(string str);
    string GetUserPayToken();
    void SetUserPayToken(string str);
    string GetUserPf();
    void SetUserPf(string str);
    string GetUserPf_Key();
    void SetUserPf_Key(string str);
    string GetUserPortarit();
    void SetUserPortarit(string url);
    string GetUserZoneId();
    void RefreshUserData();
    string GetUserIconName();
    string GetSession_Id();
    string GetSession_Type();
}
