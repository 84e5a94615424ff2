/*
 * Passive view that writes three integer currency counts into serialized UILabel fields. Each
 * setter only forwards its value through SetTextEx, so the labels must be assigned in the
 * inspector.
 */
using BrireRel;
using UnityEngine;

public class JXDGHuoBiUiView : ViewBase
{
    [SerializeField]
    UILabel labHuoBiCount;
    [SerializeField]
    UILabel labDuiHuanBiCount;
    [SerializeField]
    UILabel labDianQuanCount;

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }

    public void SetLabDuiHuanBiCount(int count)
    {
        labDuiHuanBiCount.SetTextEx(count);
    }

    public void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }
}
