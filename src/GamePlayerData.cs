/*
 * Shared game state holding pause and game-over flags, each built as BaseData with true and false.
 */
using UnityEngine;
using BrireRel;

public class GamePlayerData : AbstractDataNotify<GamePlayerData>
{
    public override void OnInitService()
    {
    }

    public BaseData<bool> GameisPause = new BaseData<bool>(true, false);  //整个游戏的暂停状态
    public BaseData<bool> GameisOver = new BaseData<bool>(true, false);   //整个游戏结束状态
}
