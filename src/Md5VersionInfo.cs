/// <summary>
/// One manifest row: relative bundle name, hex MD5, and download type.
/// </summary>
public class Md5VersionInfo
{
    public string resourceName;
    public string md5;
    public int downLoadType;
}
