/// <summary>
/// Holds one preset's index and five part ids. Constructors build an empty, copied or explicit
/// preset, and the preset can be written as comma-separated text with or without its index.
/// </summary>
public class ShanZhiYuSheData
{
    public int Index;
    public string FaXingId;
    public string YiFuId;
    public string ShouTaoId;
    public string KuZiId;
    public string XieZiId;

    public ShanZhiYuSheData(int index)
    {
        Index = index;
        // Ids start as empty strings, not null. SaveYuSheToCurEquip calls Equals on these ids, so
        // a null id would throw there.
        FaXingId = "";
        YiFuId = "";
        ShouTaoId = "";
        KuZiId = "";
        XieZiId = "";
    }

    public ShanZhiYuSheData(ShanZhiYuSheData target)
    {
        // Copies field by field. Strings are immutable, so a later change to a field on either
        // instance leaves the other unchanged.
        Index = target.Index;
        FaXingId = target.FaXingId;
        YiFuId = target.YiFuId;
        ShouTaoId = target.ShouTaoId;
        KuZiId = target.KuZiId;
        XieZiId = target.XieZiId;
    }

    public ShanZhiYuSheData(int index, string faXingId, string yiFuId, string shouTaoId, string kuZiId, string xieZiId)
    {
        Index = index;
        FaXingId = faXingId;
        YiFuId = yiFuId;
        ShouTaoId = shouTaoId;
        KuZiId = kuZiId;
        XieZiId = xieZiId;
    }

    public string ToYuSheSaveData()
    {
        // Joins the ids in the order FaXingId, YiFuId, ShouTaoId, KuZiId, XieZiId. For example,
        // ids a, b, c, d, e give "a,b,c,d,e".
        return FaXingId + "," + YiFuId + "," + ShouTaoId + "," + KuZiId + "," + XieZiId;
    }

    public string ToPlayerInfoYuSheSaveData()
    {
        // Puts the index in front. Index 2 with ids a to e gives "2,a,b,c,d,e".
        return string.Format("{0},{1}", Index, ToYuSheSaveData());
    }
}
