/*
 * Scales this transform along x by one of three preset scales set in the inspector, chosen by
 * TuiType. The type is read once from the statistics service in Awake, then updated on every
 * UIDataGlobe BindTuiType event. LateUpdate reapplies the chosen scale whenever the transform
 * differs. After each reapply, every TranGuDingWorldScale below it is asked to ChangePos.
 */
using BrireRel;
using UnityEngine;

public class CharacterControlVec3ForOther : MonoBehaviour
{
    /// <summary>
    /// 需要控制的Transform
    /// </summary>
    Transform NeedControlTran;

    /// <summary>
    /// 类型
    /// </summary>
    [SerializeField] private Vector3 SexyScale;  

    [SerializeField] private Vector3 NormalScale;

    [SerializeField] private Vector3 LolyScale;  



    Vector3 TragetVector;//目标数值

    void Awake()
    {

        NeedControlTran = this.transform;

        // The target is chosen before the event is bound, so the first LateUpdate already has a
        // scale to apply.
        SetCurTuiType(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType());
        BindData();
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void SetTarget()
    {
        NeedControlTran.localScale = TragetVector;
        // Child corrections run only when the scale actually had to be rewritten, not every frame.
        KeepNeedNoChangeScale();
    }

    private void BindData()
    {
        SingleTon<UIDataGlobe>.ShareSingleTon.BindTuiType.AddEvent(SetCurTuiType);
    }

    void LateUpdate()
    {
        if (NeedControlTran.localScale != TragetVector)
        {
            SetTarget();
        }
    }

    public  void SetCurTuiType(TuiType MCurTuiType)
    {
        switch (MCurTuiType)
        {
            case TuiType.Chang:
                TragetVector = LolyScale;
                break;
            case TuiType.Middle:
                TragetVector = NormalScale;
                break;
            case TuiType.Duan:
                TragetVector = SexyScale;
                break;
            default:
                // Any unlisted value falls back to NormalScale.
                TragetVector = NormalScale;
                break;
        }
    }

    /// <summary>
    /// 其他角色因为挂在房间中的GamePlay上的，Scale的初始值是（0.9，1，1）
    /// 这种规避方法是只能抵消Scale的值，所以又在编辑器添加下面的Tuizhang组件的Scale初始值是（1.1，1，1）
    /// 等于Tuizhang组件的Clone值会直接赋值为0.9，1，1 + 瘦长数值，加自瘦长的参数换算value
    /// </summary>
    void KeepNeedNoChangeScale()
    {
        var components = this.transform.GetComponentsInChildren<TranGuDingWorldScale>();
        foreach (var item in components)
        {
            item.ChangePos();
        }
    }
}
