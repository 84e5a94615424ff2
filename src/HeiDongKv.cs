/*
 * Shows only the kv object at the given index. An out-of-range index hides all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HeiDongKv : MonoBehaviour
{
    [SerializeField] List<GameObject> kvs;

    public void ShowKv(int index)
    {
        for (int i = 0; i < kvs.Count; i++)
        {
            kvs[i].SetActive(i == index);
        }
    }
}
