/*
 * Holds a public GameRoleBattleData reference; its init and reset methods are empty.
 */
using UnityEngine;

public class GameRoleDataBattleDataManager
{
    public GameRoleBattleData curGamePlayerBattleData;
    public void IniteData()
    {
    }

    public void RestRoleData()
    {
    }
}
