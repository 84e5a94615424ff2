/*
 * Shows two currency counts, YuRen coins and DianQuan, each written into its own label as passed.
 */
using BrireRel;
using UnityEngine;

public class YuRenHuoBiUIView : ViewBase
{
    [SerializeField] private UILabel LabYuRenBi;
    [SerializeField] private UILabel labDianQuanCount;
    
    public void SetYuRenBiCount(int count)
    {
        UIViewEx.SetTextEx(LabYuRenBi, count);
    }

    public void SetDianQuanCount(int count)
    {
        UIViewEx.SetTextEx(labDianQuanCount, count);
    }
    

}
