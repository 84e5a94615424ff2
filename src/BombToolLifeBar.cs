/*
 * Life bar for the bomb tool monster, with an after-update step that does nothing.
 */
using UnityEngine;

public class BombToolLifeBar : MonsterLifeBar
{

    public override void AfterUpdate()
    {
    }
}
