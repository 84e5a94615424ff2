/*
 * A KvWindow that holds several HeiDongKv groups. ShowKvWindow activates only the group at index
 * but passes subIndex to every group, hidden ones included. It then opens the window with the
 * close callback.
 */
using DG.Tweening;
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeiDongKvWindowControl : KvWindow
{
    [SerializeField] List<HeiDongKv> kvWindows;

    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    public void ShowKvWindow(int index,int subIndex, Action onCloseWindow)
    {
        for (int i = 0; i < kvWindows.Count; i++)
        {
            kvWindows[i].SetActiveEx(i == index);
            kvWindows[i].ShowKv(subIndex);
        }

        ShowWindow(onCloseWindow);
    }
}
