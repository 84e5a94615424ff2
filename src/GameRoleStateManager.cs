/*
 * Role state machine manager: it keeps the role manager passed to InitePlayerState, iterates over
 * every RoleState value there, and holds a first-in first-out queue of player inputs. ChangeState
 * returns false and GetCurState returns Idel, while PlayerInput switches on the four directions
 * without acting on any.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
public class GameRoleStateManager : StateMachieManagerBase
{
    Dictionary<RoleState, GameRoleBaseState> cureAllZhuangTai;
    /// <summary>
    /// First in, first out: GetFirstSaveInput returns the oldest input still queued.
    /// </summary>
    Queue<PlayerInputType> ListSaveInputs = new Queue<PlayerInputType>();
    GameRoleManager curPlayerManager;
    public bool IsLeftHand;
    /// <summary>
    /// Must run before GetGameurRoleManager, which returns null until a manager is stored here.
    /// </summary>
    public virtual void InitePlayerState(GameRoleManager _curPlayerManager)
    {
        curPlayerManager = _curPlayerManager;
        Array ZhuangTaiArray = Enum.GetValues(typeof(RoleState));
        // Enum.GetValues yields each defined RoleState value, cast back to the enum on each pass.
        foreach (var item in ZhuangTaiArray)
        {
            RoleState currentItem = (RoleState)item;//类型装换
           
        }
    }

    public GameRoleManager GetGameurRoleManager()
    {
        return curPlayerManager;
    }

    public bool ChangeState(RoleState curState)
    {
        return false;
    }

    public RoleState GetCurState()
    {
        return RoleState.Idel;
    }


    /// <summary>
    /// 传入新的指令，判断是否可以执行，判断到可以执行动作的情况下，就执行切换动作
    /// </summary>
    public void PlayerInput(PlayerInputType curPlayerInput)
    {
        switch (curPlayerInput)
        {
            case PlayerInputType.Up:
                break;
            case PlayerInputType.Down:
                break;
            case PlayerInputType.Left:
                break;
            case PlayerInputType.Right:
                break;
        }

        return;
    }
    /// <summary>
    /// 清除缓存的指令
    /// </summary>
    void ClearSaveInput()
    {
        ListSaveInputs.Clear();
    }
    /// <summary>
    /// 加入指令
    /// </summary>
    void AddSaveInput(PlayerInputType curPlayerInput)
    {
        // Appends to the back of the queue, so saved inputs come out in arrival order.
        ListSaveInputs.Enqueue(curPlayerInput);
    }
    PlayerInputType GetFirstSaveInput(IEnumerable<int> test)
    {
        // Dequeue throws InvalidOperationException when the queue is empty, so at least one input
        // must have been saved first.
        return ListSaveInputs.Dequeue();
    }
    /// <summary>
    /// 清除当前数据，抢占进入执行状态
    /// </summary>
    void CanDoInput()
    {
    }
}
