/*
 * SetLabAtk writes the attack range as "min / max", so 10 and 25 give "10 / 25".
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 武器的道具详情界面，多一个攻击力
/// </summary>
public class ZuoLuoGoodsInfoUIView : ModelGoodsInfoUIView
{
    [SerializeField]
    private UILabel labAtk;

    public void SetLabAtk(int min, int max)
    {
        labAtk.SetTextEx($"{min} / {max}");
    }
}
