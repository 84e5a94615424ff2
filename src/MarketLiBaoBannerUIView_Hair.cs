/// <summary>
/// Hair banner view with no members of its own; it exists as the component type that the hair view
/// model requires.
/// </summary>
public class MarketLiBaoBannerUIView_Hair : MarketLiBaoBannerUIView
{
}
