/*
 * Draws a random integer in an inclusive range, redrawing on values already in a list when the
 * range is wide enough.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MathTool
{
    public static int GetBuChongFuNumber(List<int> CurYiCunZaiNuamb, int RandoMaxNumber, int RandoMinNumber)
    {
        // Int Range excludes its upper bound, so +1 makes the maximum reachable: min 1, max 5
        // yields 1 to 5.
        int TmpNumber = Random.Range(RandoMinNumber, RandoMaxNumber+1);
        //不能重复但是之前有出现过，就重新获取随机数
        int i = 0;
        // Checks only if max minus min is at least the list size, else the first draw returns even
        // if listed.
        if (RandoMaxNumber - RandoMinNumber >= CurYiCunZaiNuamb.Count)
        {
            for (; i < CurYiCunZaiNuamb.Count; i++)
                if (CurYiCunZaiNuamb[i] == TmpNumber)
                {//重新获取
                    return GetBuChongFuNumber(CurYiCunZaiNuamb, RandoMaxNumber, RandoMinNumber);
                }
        }
        return TmpNumber;
    }

}
