/*
 * Reward-list item view that adds a highlight object whose render layer can be set, plus separate
 * super and normal frame nodes that its view model toggles.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossSelfRewardItemUIView : HolidayBossRewardItem
{
    [SerializeField] private GameObject gobjSuperGiftGuang;
    [SerializeField] private GameObject gobjSuper;
    [SerializeField] private GameObject gobjNormal;

    public void SetSuperGiftGuangLayer(int layer,bool inculedChild)
    {
        gobjSuperGiftGuang.SetLayerEx(layer,inculedChild);
    }
    public void ShowGobjSuper(bool show)
    {
        gobjSuper.SetActiveEx(show);
    }
    public void ShowGobjNormal(bool show)
    {
        gobjNormal.SetActiveEx(show);
    }
}
