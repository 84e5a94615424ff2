/*
 * Role state with no members of its own, so everything comes from GameRoleBaseState.
 */
using UnityEngine;

public class GameRoleLeftRightAttackAir : GameRoleBaseState
{
}
