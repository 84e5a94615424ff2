/*
 * Display side of the buff popup. It sets the icon sprite from the given atlas, sets the buff name
 * text, and shows or hides the count label.
 */
using UnityEngine;
using BrireRel;

public class GameGetBuffView : ViewBase
{
    [SerializeField]
    UISprite CurBuffICON;
    [SerializeField]
    UILabel CurBuffAddCount;
    [SerializeField]
    UILabel CurBuffBuffName;

    /// <summary>
    /// 设置BUFF的Icon
    /// </summary>
    /// <param name="iCONname"></param>
    /// <param name="AltType"></param>
    public void SetBuffICON(string iCONname, AtlasTypes AltType)
    {
        CurBuffICON.spriteName_UIAtlas(iCONname, AltType);
    }

    public void SetBuffAddCount(string Count)
    {
        // An empty or null count hides the label, so buffs without a number show only the icon and
        // name.
        if (Count.IsNullOrEmpty())
        {
            CurBuffAddCount.SetActiveEx(false);
        }
        else
        {
            CurBuffAddCount.SetTextEx(Count);
            CurBuffAddCount.SetActiveEx(true);
        }



    }

    public void SetBuffName(string Name)
    {
        CurBuffBuffName.SetTextEx(Name);
    }
    
}
