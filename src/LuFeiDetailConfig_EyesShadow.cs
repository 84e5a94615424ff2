/// <summary>
/// Holds two texture ID strings as configuration; the data class is built from one such config and
/// exposes both values read-only by reading them through Config.
/// </summary>
public class LuFeiDetailConfig_EyesShadow : LuFeiDetailConfig
{
    public string TextrueID;
    public string LianTextrueID;
}

public class LuFeiDetailData_EyesShadow : LuFeiDetailData<LuFeiDetailConfig_EyesShadow>
{
    public LuFeiDetailData_EyesShadow(LuFeiDetailConfig_EyesShadow config) : base(config)
    {

    }
    public string TextrueID
    {
        get
        {
            return Config.TextrueID;
        }
    }
    public string LianTextrueID
    {
        get
        {
            return Config.LianTextrueID;
        }
    }

}
