/*
 * Shows one object from MeiMaoList at a time, chosen by a static index that every instance shares.
 * LateUpdate copies that index into mIndex, whose handler hides the old object and shows the new
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeiMaoControll : MonoBehaviour
{
    [SerializeField]
    List<GameObject> MeiMaoList;
    
    private BindablePropertyUseOldValue<int> mIndex = new BindablePropertyUseOldValue<int>(true);
    private static int s_CurIndex = 0;
    private const  int s_MaxMeiMaoCount = 4;

    void Awake()
    {
        for (int i = 0; i < MeiMaoList.Count; i++)
        {
            MeiMaoList[i].SetActive(false);
        }
        mIndex.AddEvent(OnChangeIndex,-1);
        ResetMeiMaoIndex();
    }

    void LateUpdate()
    {
        // Polling each frame lets the static setters change the shown object without a reference
        // to any instance.
        if (mIndex.Value != s_CurIndex)
        {
            mIndex.Value = s_CurIndex;
        }
    }

    void OnChangeIndex(int oldValue,int newValue)
    {
        if (oldValue >= 0)
        {
            // An index past the end of the list is clamped to the last entry.
            if (oldValue >= MeiMaoList.Count)
            {
                oldValue = MeiMaoList.Count - 1;
            }
            MeiMaoList[oldValue].SetActive(false);
        }

        if (newValue >= 0)
        {
            if (newValue >= MeiMaoList.Count)
            {
                newValue = MeiMaoList.Count - 1;
            }
            MeiMaoList[newValue].SetActive(true);
        }
    }
    
    public static int SetMeiMaoIndex(int index)
    {
        s_CurIndex = index;
        // Indices from 4 upward become -1, so 5 returns -1 and no object is shown; negative input
        // passes through unchanged.
        if (s_CurIndex >= s_MaxMeiMaoCount)
        {
            s_CurIndex = -1;
        }

        return s_CurIndex;
    }

    public static void ResetMeiMaoIndex()
    {
        SetMeiMaoIndex(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMeiMaoTypeIndex());
    }
}
