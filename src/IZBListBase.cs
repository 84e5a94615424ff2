/*
 * Declares a list panel with its Transform, per-row reset by index, a showing flag, a panel reset
 * with an optional finish callback, and model recycling.
 */
using UnityEngine;

public interface IZBListBase 
{
    Transform MyTransform { get; }
    void ResetSingleRow(int index, GameObject gobj);



    void SetIsShowing(bool IsShowing);
    void ResetPanel(int index,System.Action onFinished = null);

    void RecycleItemModel();
}
