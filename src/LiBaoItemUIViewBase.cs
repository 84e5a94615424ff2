/*
 * Base banner item view with up to four reward slots, each made of a root object, an icon sprite
 * and a count label, filled through one setter per slot.
 */
using BrireRel;
using UnityEngine;

public class LiBaoItemUIViewBase : ViewBase
{
    [SerializeField] protected GameObject Reward1;
    [SerializeField] protected GameObject Reward2;
    [SerializeField] protected GameObject Reward3;
    [SerializeField] protected GameObject Reward4;

    [SerializeField] protected UISprite Reward1Icon;
    [SerializeField] protected UISprite Reward2Icon;
    [SerializeField] protected UISprite Reward3Icon;
    [SerializeField] protected UISprite Reward4Icon;
    
    [SerializeField] protected UILabel Reward1Count;
    [SerializeField] protected UILabel Reward2Count;
    [SerializeField] protected UILabel Reward3Count;
    [SerializeField] protected UILabel Reward4Count;
    
    /// <summary>
    /// A sprName of "0" means the slot is empty, so it is hidden and nothing else is touched.
    /// Otherwise the icon and count are set before the slot is activated, and a count of "0" passes
    /// false as SetTextEx's second argument.
    /// </summary>
    public void SetReward1(string sprName, string count)
    {
        if (sprName == "0")
        {
            Reward1.SetActiveEx(false);
            return;
        }
        
        Reward1Icon.SetSpriteNameEx(sprName);
        Reward1Count.SetTextEx(count, count != "0");
        
        Reward1.SetActiveEx(true);
    }
    
    /// <summary>
    /// Same rules as SetReward1, applied to slot 2.
    /// </summary>
    public void SetReward2(string sprName, string count)
    {
        if (sprName == "0")
        {
            Reward2.SetActiveEx(false);
            return;
        }
        
        Reward2Icon.SetSpriteNameEx(sprName);
        Reward2Count.SetTextEx(count, count != "0");
        
        Reward2.SetActiveEx(true);
    }
    
    /// <summary>
    /// Same rules as SetReward1, applied to slot 3.
    /// </summary>
    public void SetReward3(string sprName, string count)
    {
        if (sprName == "0")
        {
            Reward3.SetActiveEx(false);
            return;
        }
        
        Reward3Icon.SetSpriteNameEx(sprName);
        Reward3Count.SetTextEx(count, count != "0");
        
        Reward3.SetActiveEx(true);
    }
    
    /// <summary>
    /// Same rules as SetReward1, applied to slot 4.
    /// </summary>
    public void SetReward4(string sprName, string count)
    {
        if (sprName == "0")
        {
            Reward4.SetActiveEx(false);
            return;
        }
        
        Reward4Icon.SetSpriteNameEx(sprName);
        Reward4Count.SetTextEx(count, count != "0");
        
        Reward4.SetActiveEx(true);
    }
}
