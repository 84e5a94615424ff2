/*
 * Writes a count into one serialized label through SetTextEx.
 */
using BrireRel;
using UnityEngine;

public class WeiLaiHeZiUIView : ViewBase
{
    [SerializeField]
    private UILabel LabCunQianGuan;
    
    public void SetLabCunQianGuan(int count)
    {
        this.LabCunQianGuan.SetTextEx(count);
    }
}
