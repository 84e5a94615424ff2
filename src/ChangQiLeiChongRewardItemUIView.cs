/*
 * Shows exactly one of two backgrounds: DoneBg when the item is done, NormalBg otherwise.
 */
using BrireRel;
using UnityEngine;


public class ChangQiLeiChongRewardItemUIView : ViewBase
{
    [SerializeField] private GameObject NormalBg;
    [SerializeField] private GameObject DoneBg;
    
    public void SetItemState(bool isDone)
    {
        NormalBg.SetActive(!isDone);
        DoneBg.SetActive(isDone);
    }
}
