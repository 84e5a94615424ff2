public class ShanZhiPartData : IPartData<ShanZhiPartConfig>
{
    public ShanZhiPartData(ShanZhiPartConfig config) : base(config)
    {
    }
}
