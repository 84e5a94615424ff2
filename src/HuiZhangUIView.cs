/*
 * Displays a badge as an icon sprite, a number label and one of five star objects. Each setter
 * writes straight to its own serialized widget, so callers can use them in any order.
 */
using BrireRel;
using UnityEngine;

public class HuiZhangUIView : ViewBase
{
    [SerializeField]
    protected UISprite SprHuiZhangIcon;

    [SerializeField]
    protected UILabel LabNumber;

    [SerializeField]
    protected GameObject Star1;

    [SerializeField]
    protected GameObject Star2;

    [SerializeField]
    protected GameObject Star3;

    [SerializeField]
    protected GameObject Star4;

    [SerializeField]
    protected GameObject Star5;

    public void SetSprHuiZhangIcon (string spriteName)
    {
        SprHuiZhangIcon.SetSpriteNameEx (spriteName);
    }

    public void SetLabNumber (int num)
    {
        LabNumber.SetTextEx (num);
    }

    /// <summary>
    /// Each star tests for equality, so exactly one star shows for a count from 1 to 5, e.g. 3
    /// shows only Star3. Any other count, such as 0 or 6, hides all five.
    /// </summary>
    public void SetStarCount (int count)
    {
        Star1.SetActiveEx (count == 1);
        Star2.SetActiveEx (count == 2);
        Star3.SetActiveEx (count == 3);
        Star4.SetActiveEx (count == 4);
        Star5.SetActiveEx (count == 5);
    }
}
