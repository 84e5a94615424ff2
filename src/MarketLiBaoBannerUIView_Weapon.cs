/// <summary>
/// Weapon banner view with no members of its own; it exists as the component type that the weapon
/// view model requires.
/// </summary>
public class MarketLiBaoBannerUIView_Weapon : MarketLiBaoBannerUIView
{
}
