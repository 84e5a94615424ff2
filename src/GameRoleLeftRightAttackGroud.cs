/*
 * Declares nothing itself, so all behaviour is inherited from GameRoleBaseState.
 */
using UnityEngine;

public class GameRoleLeftRightAttackGroud : GameRoleBaseState
{
}
