/// <summary>
/// Four reward kinds valued implicitly from 0 to 3, Weapon first.
/// </summary>
public enum LiBaoBigRewardType
{
    Weapon, Equip, Hair,Icon
}
