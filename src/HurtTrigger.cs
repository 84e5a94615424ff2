/*
 * Damage volume. The player's body takes a hit on entry unless the player is rebirthing, shielded
 * or invincible; a forward attack rewrites QianChongWDI instead of taking the hit. Monster side
 * walls that enter it kill the monster, except under roots with E_N_T or E_N_S prefixes, and add a
 * combo when the monster was last knocked back.
 */
using UnityEngine;

public class HurtTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "PlayerNoumenon" && !Player.sharedPlayer().rebirthManager.isRebirthing)
        {
            bool invincible = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang()) == 1121;
            if (ToolManager.sharedToolManager.inShield || invincible)
            {
                return;
            }
            if (Player.sharedPlayer().playerAttackStatus == PlayerAttackStatus.FORWARD_ATTACK)
            {
                Player.sharedPlayer().SetQianChongWDI(FaLaoHuHang.JiaFaLao(65));
                return;
            }

            Player.sharedPlayer().ingamedatamanager.BeiDaLePe(false, FaLaoHuHang.JiaFaLao(-1));
        }
        else if (other.gameObject.name == "sideWallTrriger")
        {
            if (other.transform.parent.parent.gameObject.name.StartsWith("E_N_T") || other.transform.parent.parent.gameObject.name.StartsWith("E_N_S"))
            {
                return;
            }
            Monster monster = other.transform.parent.parent.GetComponent<Monster>();
            monster.MonsterDie(false);
            if (monster.lastState == (int)MonsterState.BEATTACKBACK)
            {
                Player.sharedPlayer().ingamedatamanager.TriggerCombo();
            }
        }
    }
}
