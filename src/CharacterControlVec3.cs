/*
 * Widens or narrows a character along x and shifts a higher ancestor according to a TuiType
 * preset. The targets are static, so SetCurTuiType or ResetCurTuiType changes them for every
 * instance at once. In LateUpdate, each instance reapplies the scale to its own transform and the
 * position to its great-grandparent whenever they differ, overriding any animation each frame.
 */
using UnityEngine;


public class CharacterControlVec3 : MonoBehaviour
{

    /// <summary>
    /// 需要控制的Transform
    /// </summary>
    Transform TargetMoveTrans;

    /// <summary>
    /// 需要被控制位置的Transform
    /// </summary>
    Transform NeedControlTran;

    static Vector3 LolyScale = new Vector3(0.95f, 1f, 1f);
    static Vector3 NormalScale = new Vector3(0.98f, 1f, 1f);
    static Vector3 SexyScale = new Vector3(1.025f, 1f, 1f);

    static Vector3 LolyPos = new Vector3(0f, -0.03f, 0f);
    static Vector3 NormalPos = new Vector3(0f, 0f, 0);
    static Vector3 SexyPos = new Vector3(0, 0.037f, 0);

    static TuiType CurTuiType;

    static Vector3 TragetVector;//目标数值
    static Vector3 TargetPos;//目标的位置
    void Awake()
    {

        // Requires this transform to sit at least three levels deep; the moved transform is the
        // great-grandparent.
        TargetMoveTrans = this.transform.parent.parent.parent;
        NeedControlTran = this.transform;

        // Each waking instance re-reads the stored type from the statistics service. Because the
        // targets are static, this also resets the targets of existing instances.
        ResetCurTuiType();

       
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void SetTarget()
    {
        NeedControlTran.localScale = TragetVector;
    }

    public void SetPos()
    {
        TargetMoveTrans.localPosition = TargetPos;
    }


    void LateUpdate()
    {
        // Unity's Vector3 inequality is approximate, so differences smaller than its tolerance are
        // not rewritten.
        if (NeedControlTran.localScale!=TragetVector)
        {
            SetTarget();
        }

        if (TargetMoveTrans.localPosition!=TargetPos)
        {
            SetPos();
        }
    }


    public static void ResetCurTuiType()
    {
        SetCurTuiType(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType());
    }

    public static void SetCurTuiType(TuiType MCurTuiType)
    {
        CurTuiType = MCurTuiType;

        // Example: Chang gives scale (0.95, 1, 1) and local position y = -0.03; Duan gives (1.025,
        // 1, 1) and y = 0.037. Unknown values use the Middle numbers.
        switch (CurTuiType)
        {
            case TuiType.Chang:
                TragetVector = LolyScale;
                TargetPos = LolyPos;
                break;
            case TuiType.Middle:
                TragetVector = NormalScale;
                TargetPos = NormalPos;
                break;
            case TuiType.Duan:
                TragetVector = SexyScale;
                TargetPos = SexyPos;
                break;
            default:
                TragetVector = NormalScale;
                TargetPos = NormalPos;
                break;
        }
    }
}
