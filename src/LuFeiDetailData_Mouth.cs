/// <summary>
/// Mouth detail data that exposes its config's TextrueID.
/// </summary>
public class LuFeiDetailData_Mouth : LuFeiDetailData<LuFeiDetailConfig_Mouth>
{
    public LuFeiDetailData_Mouth(LuFeiDetailConfig_Mouth config) : base(config)
    {
    }

    public string TextrueID { get { return Config.TextrueID; } }
}
