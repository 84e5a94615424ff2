/*
 * Keeps one pooled countdown icon per active BuffType under a parent transform and stacks the
 * icons in a vertical column. AddBufficon either extends an existing icon or pulls a new
 * "ZCBuffItem" from the pool and registers it. Each icon is handed KillBuffICONEndCallBack. When
 * its timer ends or RemoveBuffICON stops it, the icon leaves the dictionary and goes back to the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏中Buff管理器
/// </summary>
public class GameBattleBuffUIManager : MonoBehaviour
{
    /// <summary>
    /// Holds at most one icon per buff type. An entry exists from the pool callback until the
    /// icon's end callback removes it.
    /// </summary>
    private Dictionary<BuffType, GameBuffICONViewModel> DicBufficon = new Dictionary<BuffType, GameBuffICONViewModel>();

    [SerializeField] private Transform BuffICONParent;

    private void Awake()
    {
        BuffICONParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// 展示Buff列表
    /// </summary>
    public void ShowBuffList()
    {
        foreach (var buff in DicBufficon)
        {
            buff.Value.ShowView(true);
        }
    }

    /// <summary>
    /// 隐藏Buff列表
    /// </summary>
    public void HideBuffList()
    {
        foreach (var buff in DicBufficon)
        {
            buff.Value.HideView();
        }
    }

    /// <summary>
    /// 添加Buff
    /// </summary>
    /// <param name="buffType">小人种类</param>
    /// <param name="PTotleTime">持续时间</param>
    /// <param name="TimeEndDO">小人到时间了要做的事情(扳手本体 如果到时间了要消失)</param>
    public void AddBufficon(BuffType buffType, float PTotleTime, Action TimeEndDO)
    {
        GameBuffICONViewModel temp = null;
        // A repeat of a buff that is already shown reuses its icon, and IniteBuffICON then adds
        // PTotleTime to the time it already has left.
        if (DicBufficon.TryGetValue(buffType, out temp))
        {
            refreshPos4Childs();
        }
        else
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("ZCBuffItem", (gobj) =>
            {
                gobj.transform.parent = BuffICONParent;
                gobj.transform.localPosition = Vector3.zero;
                gobj.transform.localEulerAngles =  Vector3.zero;
                gobj.transform.localScale = Vector3.one;
                temp = gobj.GetComponent<GameBuffICONViewModel>();
                DicBufficon.Add(buffType, temp);
                refreshPos4Childs();
            });
        }

        // Passing KillBuffICONEndCallBack lets the icon remove its own dictionary entry and return
        // to the pool when it ends.
        temp.IniteBuffICON(buffType, PTotleTime, KillBuffICONEndCallBack, TimeEndDO);
    }

    /// <summary>
    /// 移除Buff，一般是小人被吸收了直接表现为小人到时间消失
    /// </summary>
    /// <param name="buffType"></param>
    public void RemoveBuffICON(BuffType buffType)
    {
        GameBuffICONViewModel temp = null;
        if (DicBufficon.TryGetValue(buffType, out temp))
        {
            // Ends the icon the same way a timeout does. TimeEndDO therefore also runs, and the
            // entry is removed through KillBuffICONEndCallBack.
            temp.KillBuffICONEnd();
        }
    }
    
    /// <summary>
    /// 回调函数 方便在小人自行完成是移除自身
    /// </summary>
    /// <param name="buffType"></param>
    private void KillBuffICONEndCallBack(BuffType buffType)
    {
        GameBuffICONViewModel temp = null;
        if (DicBufficon.TryGetValue(buffType, out temp))
        {
            DicBufficon.Remove(buffType);
            ObjectPool.DefaultObjectPool.returnObjectToPool(temp.gameObject);
        }
    }

    // 重置子节点位置
    private void refreshPos4Childs()
    {
        // Each child is placed 55 units below the previous one, so the third child (index 2) sits
        // at y = -110.
        var FitzHuaDengCongJingSpace = -55f;
        for (int i = 0; i < BuffICONParent.childCount; i++)
        {
            BuffICONParent.GetChild(i).localPosition = new Vector3(0, FitzHuaDengCongJingSpace * i, 0);
        }
    }
}
