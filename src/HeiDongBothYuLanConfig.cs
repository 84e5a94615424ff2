/// <summary>
/// Extends HeiDongShanZhiYuLanConfig with a WeaponId, a UserIcon string and a flag named
/// OnlyWeapon.
/// </summary>
public class HeiDongBothYuLanConfig : HeiDongShanZhiYuLanConfig
{
    public int WeaponId;
    public string UserIcon;
    public bool OnlyWeapon;

}
