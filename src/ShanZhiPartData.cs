/// <summary>
/// Ties PartData to ShanZhiPartConfig, adding only a constructor forwarding the config.
/// </summary>
public class ShanZhiPartData : PartData<ShanZhiPartConfig>
{
    public ShanZhiPartData(ShanZhiPartConfig config) : base(config)
    {
    }
}
