/*
 * Base for a monster state machine that keeps state objects keyed by NomarlMonsterState.
 * GetPlayerStateByStateEnum returns the stored state, or null when the key is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterStateManagerBase : StateMachieManagerBase
{
    Dictionary<NomarlMonsterState, MonsterBaseState> cureAllZhuangTai = new Dictionary<NomarlMonsterState, MonsterBaseState>();
    public bool IsLeftHand;
    public virtual void IniteMonsterState()
    {
        // Enum.GetValues yields every defined member as a boxed object, which is why each item is
        // cast back to NomarlMonsterState.
        Array ZhuangTaiArray = Enum.GetValues(typeof(NomarlMonsterState));
        foreach (var item in ZhuangTaiArray)
        {
            NomarlMonsterState currentItem = (NomarlMonsterState)item;//类型装换
        }
    }

    public MonsterBaseState GetPlayerStateByStateEnum(NomarlMonsterState _needState)
    {
        if (cureAllZhuangTai.ContainsKey(_needState))
        {
            return cureAllZhuangTai[_needState];
        }
        else
        {
            return null;
        }
    }


}
