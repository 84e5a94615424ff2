/*
 * Shows the bingo progress as "cur / max" text in one label.
 */
using BrireRel;
using UnityEngine;

public class ElephontBingoCountUIView : ViewBase
{
    [SerializeField]
    UILabel labCount;

    public void SetBingoCount(int cur, int max)
    {
        UIViewEx.SetTextEx(labCount, $"{cur} / {max}");
    }
}
