/*
 * Reward list cell view. It extends the base item view with an up tag and an in-use/not-in-use
 * pair, of which SetItemUseState always shows exactly one.
 */
using BrireRel;
using UnityEngine;

public class HeiDongRewardListItemUIView : HeiDongRewardItemUIView
{
    [SerializeField] private GameObject gobjUpTag;
    [SerializeField] private GameObject gobjOnUse;
    [SerializeField] private GameObject gobjNotUse;
    

    public void ShowGobjUpTag(bool show)
    {
        gobjUpTag.SetActiveEx(show);
    }

    public void SetItemUseState(bool onUse)
    {
        gobjOnUse.SetActive(onUse);
        gobjNotUse.SetActive(!onUse);
    }
}
