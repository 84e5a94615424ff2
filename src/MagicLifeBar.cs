/*
 * Starts the bar full, with current and maximum blood equal, then recolors it with SetLanLifeBar.
 */
using UnityEngine;
using BrireRel;

public class MagicLifeBar : MonsterLifeBar {
    public override void InitMonsterBlood(float blood) {
        monsterBlood=blood;
        monsterMaxBlood=blood;
        CurLifeBarVW.IniteLifeInfo(blood);
        CurLifeBarVW.SetLanLifeBar();

    }
}
