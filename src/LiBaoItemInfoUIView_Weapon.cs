/*
 * Weapon item info view that adds attack range, a percentage bonus and a special-effect toggle to
 * the base PinJie label.
 */
using BrireRel;
using UnityEngine;

public class LiBaoItemInfoUIView_Weapon : LiBaoItemInfoUIView<ZuoLuoData>
{
    [SerializeField] private UILabel labAtk;
    [SerializeField] private UILabel labJiaCheng;
    [SerializeField] private GameObject gobjEffect;
    
    public override void SetItemInfo(ZuoLuoData data)
    {
        base.SetItemInfo(data);
        labAtk.SetTextEx($"{data.UIChuShiMeiLi} / {data.UITopMeiLi}");
        // The fraction is scaled to a whole percent. For a UITopFenShuJiaCheng of 0.25, the label
        // reads "+25%".
        labJiaCheng.SetTextEx("+" + Mathf.RoundToInt(data.UITopFenShuJiaCheng*100).ToStringEX() + "%");
        // The effect object is active only when the weapon's DaoGuangConfig is marked special.
        gobjEffect.SetActiveEx(data.DaoGuangConfig.IsSpecial);
    }
}
