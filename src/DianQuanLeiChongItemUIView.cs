/*
 * Extends the progress-bar view with a label that shows an item's reward count as text.
 */
using BrireRel;
using UnityEngine;

public class DianQuanLeiChongItemUIView : UIJinDuTiaoView
{
    [SerializeField] private UILabel jinDuRewardCount;
    
    public void SetJinDuRewardCount(string count)
    {
        jinDuRewardCount.SetTextEx(count);
    }
}
