/*
 * Base sale view that adds one reward count label, set through SetLabCount.
 */
using BrireRel;

public class GCSaleUIView : HuoDongSaleWithRMBUIView
{
    [UnityEngine.SerializeField] UILabel labCount;

    public void SetLabCount(string count)
    {
        labCount.SetTextEx(count);
    }
}
