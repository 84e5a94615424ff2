/// <summary>
/// Holds a bundle version string and its update time, both as text.
/// </summary>
public class BundleVersion
{
    public string bundleVersion;
    public string updateTime;
}
