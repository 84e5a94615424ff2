/*
 * Role buff type whose start, in-buff and end overrides all do nothing.
 */
using UnityEngine;

public class GameRoleBuffDataBase : GameBuffDataBase
{
    public override void EndBuffDo()
    {
    }

    public override void StartBuffDo()
    {
    }

    public override void StateInBuffDo()
    {
    }
}
