/*
 * Declares an empty plain class, not a MonoBehaviour, so it cannot attach to GameObjects.
 */
using UnityEngine;

public class GameRoleStateData
{
}
