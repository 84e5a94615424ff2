/*
 * Sets current and maximum blood to one value and calls SetLanLifeBar; ShieldMonster switches to
 * the green bar when its shield breaks.
 */
using UnityEngine;

public class ShieldMonsterLifeBar : MonsterLifeBar
{

    public override void InitMonsterBlood(float blood)
    {
        monsterBlood = blood;
        monsterMaxBlood = blood;
        CurLifeBarVW.IniteLifeInfo(blood);
        CurLifeBarVW.SetLanLifeBar();
    }

}
