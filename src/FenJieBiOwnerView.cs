/// <summary>
/// Label view whose SetUILabel override passes the value unchanged to UISprLabView.
/// </summary>
public class FenJieBiOwnerView : UISprLabView
{
    public override void SetUILabel(int Value)
    {
        base.SetUILabel(Value);
    }
}
