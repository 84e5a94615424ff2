/// <summary>
/// Mouth detail config that adds only a texture ID string.
/// </summary>
public class LuFeiDetailConfig_Mouth : LuFeiDetailConfig
{
	// 纹理ID
	public string TextrueID;

}
