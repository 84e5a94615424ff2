/// <summary>
/// Row that builds, fills and shows a part item for each data entry, naming it and recording it
/// under its UniqueId.
/// </summary>
public class ZuoLuoRow : ZBRowBase<ZuoLuoItemUIViewModel>
{
    public ZuoLuoItemUIViewModel GetPartItem(ZuoLuoData partData)
    {
        var part = GetPartItem();
        part.name=partData.UniqueId;
        part.Inite();
        part.SetData(partData);
        part.ShowView(true);
        this.mTempCurViewPartItems.Add(partData.UniqueId, part);
        return part;
    }
}
