/*
 * Takes one blood from the player when PlayerNoumenon enters this trigger, unless the player is
 * rebirthing, dead or in one of the protected states checked. It then runs the callback registered
 * through SetTouchDo.
 */
using System;
using UnityEngine;

public class ReduceBloodTriigger : MonoBehaviour
{
    private Action TouchDo;
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerNoumenon" && !Player.sharedPlayer().rebirthManager.isRebirthing) {
            bool isAOTNiuBi = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().AOTNiuBi) == 4399;
			bool tianshengxiafang = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang()) == 1121;
			bool hugeStateBool = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetPlayisHugeState()) == 8686;
			if ((isAOTNiuBi || !Player.sharedPlayer().alive || Player.sharedPlayer().fallDie || Player.sharedPlayer().crashDie || Player.sharedPlayer().rebirthManager.isRebirthing) || tianshengxiafang || hugeStateBool || ToolManager.sharedToolManager.inShield) {
				return;
			}
			Player.sharedPlayer().ingamedatamanager.BeiDaLePe(false, FaLaoHuHang.JiaFaLao(-1));
            // Runs only after the damage is applied, and does nothing if no callback was set.
            TouchDo?.Invoke();
		}
    }

    /// <summary>
    /// Replaces any earlier callback; passing null stops anything from running on contact.
    /// </summary>
    public void SetTouchDo(Action Do)
    {
        TouchDo = Do;
    }
}
