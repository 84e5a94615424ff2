/*
 * Adds a second reward count label and two marker objects that ShowGobjX2 shows or hides together
 * from one flag.
 */
using BrireRel;
using UnityEngine;

public class GCNormalSaleUIView : GCSaleUIView
{
    [SerializeField] GameObject gobjX2_1;
    [SerializeField] GameObject gobjX2_2;
    [SerializeField] UILabel labCount2;

    public void ShowGobjX2(bool show)
    {
        gobjX2_1.SetActiveEx(show);
        gobjX2_2.SetActiveEx(show);
    }

    public void SetLabCount2(string count)
    {
        labCount2.SetTextEx(count);
    }
}
