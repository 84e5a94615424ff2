/*
 * Roll state of the game role, holding two public float tuning values.
 */
using UnityEngine;

public class GameRoleRollState : GameRoleBaseState
{
    public float PlayerRollData = 55;

    public float RollAddSpeed = 20;
}
