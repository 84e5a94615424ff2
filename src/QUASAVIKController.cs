/*
 * Each enabled instance follows the static ShowQUASAVIK flag by moving its own local x to 0 when
 * shown or 10000 when hidden. It subscribes in OnEnable and unsubscribes in OnDisable, so disabled
 * objects do not move.
 */
using BrireRel;
using UnityEngine;

//用来控制SNYGPage内没有用UIPanel控制的 UIView的显示
public class QUASAVIKController : MonoBehaviour
{
    //显示UI控制变量
    public static BindableProperty<bool> ShowQUASAVIK = new BindableProperty<bool>(true, true);

    private void OnEnable()
    {
        ShowQUASAVIK.AddEvent(InnerShowQUASAVIK);
    }

    private void OnDisable()
    {
        ShowQUASAVIK.RemoveEvent(InnerShowQUASAVIK);
    }


    //把UIView x坐标设置成10000 相当于实际上不显示 但是可以参与Update
    private void InnerShowQUASAVIK(bool show)
    {
        BrireRel.UIViewEx.SetLocalVector3_X(transform , show ? 0 : 10000);
    }
}
