/*
 * Shows a currency count as text on one label.
 */
using BrireRel;
using UnityEngine;

public class ResultNewWeiLaiHeZiUIView : ViewBase
{
    [SerializeField] private UILabel HuoBiCount;

    public void SetHuoBiCount(string text)
    {
        HuoBiCount.SetTextEx(text);
    }
}
