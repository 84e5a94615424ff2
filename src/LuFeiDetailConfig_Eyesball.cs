/// <summary>
/// Holds right and left texture ID strings as configuration; the data class is built from one such
/// config and exposes both values read-only through Config.
/// </summary>
public class LuFeiDetailConfig_Eyesball : LuFeiDetailConfig
{
    public string RightTextrueID;
    public string LeftTextrueID;
}

public class LuFeiDetailData_Eyesball : LuFeiDetailData<LuFeiDetailConfig_Eyesball>
{
    public LuFeiDetailData_Eyesball(LuFeiDetailConfig_Eyesball config) : base(config)
    {

    }
    public string RightTextrueID
    {
        get
        {
            return Config.RightTextrueID;
        }
    }
    public string LeftTextrueID
    {
        get
        {
            return Config.LeftTextrueID;
        }
    }
}
