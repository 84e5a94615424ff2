/*
 * Adds to the base sale view one toggle, for the serialized GameObject gobjX2_1.
 */
using UnityEngine;
using BrireRel;

public class GCDuiHuanSaleUIView : GCSaleUIView
{
    [SerializeField] GameObject gobjX2_1;

    public void ShowGobjX2(bool show)
    {
        gobjX2_1.SetActiveEx(show);
    }
}
