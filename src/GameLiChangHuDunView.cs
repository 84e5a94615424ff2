/*
 * Plain view whose only behaviour is setting the text of its label.
 */
using BrireRel;

using UnityEngine;

public class GameLiChangHuDunView : ViewBase
{
    [SerializeField]
    protected UILabel LabText;

    public virtual void SeLabValue(string lab)
    {
        LabText.SetTextEx(lab);
    }
}
