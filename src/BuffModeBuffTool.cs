/*
 * A pickup that, on ResetDatas, reactivates itself and draws one buff from BuffIDs, weighted by
 * each row's BuffGaiLvValue. When PlayerNoumenon enters its trigger, it grants the buff through
 * BuffManager and hides itself.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// Buff 模式下怪物变出的 Buff 箱子（BuffChest）：重置时按概率（BuffGaiLvValue）从 BuffIDs 里选一个 Buff，
/// 玩家碰到后通过 BuffManager 获得这个 Buff。
/// </summary>
public class BuffModeBuffTool : MonoBehaviour
{
    [SerializeField]
    private List<int> BuffIDs = new List<int>();

    private BuffData CurBuffData;

    public void ResetDatas()
    {
        gameObject.SetActive(true);
        CurBuffData = null;
        float totalGaiLv = 0;
        foreach (int id in BuffIDs)
        {
            totalGaiLv += SingleTon<BuffDataService>.ShareSingleTon.GetBuffDataByBuffID(id).BuffGaiLvValue;
        }
        // With weights 1 and 3 and a roll of 2.5, the first id leaves 1.5 and the second brings
        // the value to 0 or below, so the second id is chosen. An empty list leaves CurBuffData
        // null.
        float value = Random.Range(0f, totalGaiLv);
        foreach (int id in BuffIDs)
        {
            CurBuffData = SingleTon<BuffDataService>.ShareSingleTon.GetBuffDataByBuffID(id);
            value -= CurBuffData.BuffGaiLvValue;
            if (value <= 0)
            {
                break;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if ("PlayerNoumenon" == other.gameObject.name && CurBuffData != null)
        {
            SingleTon<BuffManager>.ShareSingleTon.GetBuff(CurBuffData, "BuffModeBuffTool");
            CurBuffData = null;
            Player.sharedPlayer().particleActiveManager.PickUpTool(Player.sharedPlayer().transform.GetChild(4).transform);
            gameObject.SetActive(false);
        }
    }
}
