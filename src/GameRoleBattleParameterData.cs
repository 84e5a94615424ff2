/*
 * Empty class with no members, carrying no data or behaviour.
 */
using UnityEngine;

public class GameRoleBattleParameterData
{
}
