/*
 * Preview view that adds an attack label shown as "min / max".
 */
using BrireRel;
using UnityEngine;

public class HeiDongZuoLuoYuLanModelUI : HeiDongYuLanModelUIBase
{
    [SerializeField]private UILabel labAtk;
    public void SetLabAtk(int min, int max)
    {
        labAtk.SetTextEx($"{min} / {max}");
    }
}
