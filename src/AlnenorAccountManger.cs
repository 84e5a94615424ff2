/// <summary>
/// Keeps the signed-in user's open ID and login platform in static fields shared by the whole
/// process; clearing resets only the ID to an empty string and leaves the login type unchanged.
/// </summary>
public static class AlnenorAccountManger
{
    private static string userOpenID = "";

    public static PlatformName userLoginType = PlatformName.NONE;



    public static void SetUserOpenID(string _userid)
    {
        userOpenID = _userid;
    }
    public static void SetUserLoginType(PlatformName _userLoginType)
    {
        userLoginType = _userLoginType;
    }

    public static PlatformName GetUserLoginType()
    {
        return userLoginType;
    }
    public static string GetUserOpenID()
    {
        return userOpenID;
    }
    public static void ClearnUserOpenID()
    {
        userOpenID = "";
    }
}
