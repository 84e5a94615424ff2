/// <summary>
/// Plain data holder with four public fields and no behavior of its own.
/// </summary>
public class FenJieItemShowData
{
    public string SXSuiPianGoodID;
    public ItemPinJie pinJie;
    public int ShowCount;
    public FenJieItemState ItemState;
}
