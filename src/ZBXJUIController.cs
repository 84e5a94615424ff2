/*
 * Draws a star rating on a list of UISprite objects, in a style picked in the inspector. YaAn
 * keeps every star visible and greys out the unearned ones. YinChang hides the unearned ones.
 * Stars change only through StarLevel's listener, which SetStarLevel triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class ZBXJUIController : BrireRel.ViewBase
{
    enum SortType
    {
        YaAn,
        YinChang
    }
    [SerializeField] private List<UISprite> starList;
    [SerializeField] private SortType sortType;

    /// <summary>
    /// The stars react only through the listener added in OnAwake.
    /// </summary>
    private BindableProperty<int> StarLevel = new BindableProperty<int>(true);
    protected override void OnAwake()
    {
        StarLevel.AddEvent((int value) =>
        {
            // Indices below value are lit and the rest are dimmed. For example, value 3 with five
            // stars lights 0 to 2 and dims 3 and 4. value must lie between 0 and starList.Count,
            // or indexing fails.
            for (int i = 0; i < value; i++)
            {
                if (sortType == SortType.YaAn)
                {
                    starList[i].saturation = 1;
                    starList[i].color = Color.white;
                }
                else if (sortType == SortType.YinChang)
                {
                    starList[i].SetActiveEx(true);
                }
            }
            for (int i = value; i < starList.Count; i++)
            {
                if (sortType == SortType.YaAn)
                {
                    starList[i].saturation = 0;
                    // An unearned star loses all saturation and takes a dark grey tint.
                    starList[i].color = new Color32(100, 100, 100, 255);
                }
                else if (sortType == SortType.YinChang)
                {
                    starList[i].SetActiveEx(false);
                }
            }
        });
    }

    public void SetStarLevel(int level)
    {
        // Assigning the property is what reaches the listener that redraws the stars.
        StarLevel.Value = level;
    }
}
