/*
 * Holds editor-set transform data for a slash effect and applies it. Six directional slots (left,
 * right, and their up and down variants) each store a control flag, a local position and local
 * Euler angles. GetLocPosition, GetEulerAngles and the isNeedControl* getters read those slots
 * back. SetJieSuanDaoGuang switches the effect to its result state: it tells an attached
 * DaoGuangShowPrefeb to show the Result variant, places the BaoDian transform, overrides or resets
 * the first child and grandchild transforms, and hides the HideOnJieSuan objects.
 * ShowHideOnJieSuanGobj can show those objects again later.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 刀光编辑用的控制脚本
/// </summary>
public class DaoGuangVectorControl : MonoBehaviour
{
    /// <summary>
    /// Result-state values for the first child, hidden from the default inspector;
    /// SetJieSuanDaoGuang applies each one only when its matching ErZiNeed* flag is set.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private Vector3 PosOnJieSuan = Vector3.zero;
    [HideInInspector]
    [SerializeField]
    private Vector3 RotOnJieSuan = Vector3.zero;
    [HideInInspector]
    [SerializeField]
    private Vector3 ScaleOnJieSuan = Vector3.one;

    /// <summary>
    /// Optional transform placed by SetJieSuanDaoGuang; when it is null, its position, rotation and
    /// scale are all left alone.
    /// </summary>
    [SerializeField]
    private Transform BaoDian;
    /// <summary>
    /// A zero vector means keep BaoDian's current scale; any other value is copied to
    /// BaoDian.localScale.
    /// </summary>
    [SerializeField]
    private Vector3 BombResultScale;
    /// <summary>
    /// When false, BaoDian is moved to a fixed local offset instead of BombResultPos.
    /// </summary>
    [SerializeField]
    private bool NeedPos;
    [SerializeField]
    private Vector3 BombResultPos;
    /// <summary>
    /// When false, BaoDian's local rotation is reset to zero instead of using BombResultRota.
    /// </summary>
    [SerializeField]
    private bool NeedRot;
    [SerializeField]
    private Vector3 BombResultRota;
    /// <summary>
    /// Chooses between KongZhongGuai and the fixed (0, 2, 0) in GetKongZhongPos.
    /// </summary>
    [SerializeField]
    private bool KongZhong;
    [SerializeField]
    private Vector3 KongZhongGuai;
    /// <summary>
    /// Filled in SetJieSuanDaoGuang from child 0 and its child 0, and null until that method runs.
    /// </summary>
    private Transform ErZi;
    private Transform SunZi;

    [HideInInspector]
    [SerializeField]
    public DaoGuangMode CurMorenDaoGuangMode;
    [HideInInspector]
    [SerializeField]
    public bool NeedOpenMianBan;
    /// <summary>
    /// Objects toggled by ShowHideOnJieSuanGobj; a null list is skipped there.
    /// </summary>
    [SerializeField]
    private List<GameObject> HideOnJieSuan;
    /// <summary>
    /// Each flag selects the serialized *OnJieSuan value for one component of the first child; when
    /// a flag is false, that component is reset to identity (zero position, zero rotation, unit
    /// scale).
    /// </summary>
    [SerializeField]
    private bool ErZiNeedPos;
    [SerializeField]
    private bool ErZiNeedRot;
    [SerializeField]
    private bool ErZiNeedSca;

    [HideInInspector]
    [SerializeField]
    public bool NeedControlLeft;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftLocEulerAngles;
    [HideInInspector]
    [SerializeField]
    public bool NeedControlRight;
    [HideInInspector]
    [SerializeField]
    public bool isRightUseSelf;
    /// <summary>
    /// 右侧替换
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public Vector3 RightLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 RightLocEulerAngles;

    [HideInInspector]
    [SerializeField]
    public bool NeedControlLeftDown;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftDownLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftDownLocEulerAngles;

    [HideInInspector]
    [SerializeField]
    public bool NeedControlRightDown;
    [HideInInspector]
    [SerializeField]
    public bool isRightDownUseSelf;
    /// <summary>
    /// 右侧替换
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public Vector3 RightDownLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 RightDownLocEulerAngles;

    [HideInInspector]
    [SerializeField]
    public bool NeedControlLeftUp;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftUpLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 LeftUpLocEulerAngles;

    [HideInInspector]
    [SerializeField]
    public bool NeedControlRightUp;
    [HideInInspector]
    [SerializeField]
    public bool isRightUpUseSelf;
    /// <summary>
    /// 右侧替换
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public Vector3 RightUpLocPostion;
    [HideInInspector]
    [SerializeField]
    public Vector3 RightUpLocEulerAngles;

    public Vector3 GetEulerAngles(DaoGuangType Type)
    {
        // Vector3.one is the fallback: any type not listed, for example DaoGuangType.Result, logs
        // a message and returns (1, 1, 1), not zero.
        Vector3 obj = Vector3.one;
        switch (Type)
        {
            case DaoGuangType.left:
                obj = LeftLocEulerAngles;
                break;
            case DaoGuangType.Right:
                obj = RightLocEulerAngles;
                break;
            case DaoGuangType.LeftUp:
                obj = LeftUpLocEulerAngles;
                break;
            case DaoGuangType.RightUp:
                obj = RightUpLocEulerAngles;
                break;
            case DaoGuangType.LeftDown:
                obj = LeftDownLocEulerAngles;
                break;
            case DaoGuangType.RightDown:
                obj = RightDownLocEulerAngles;
                break;
            default:
                Debug.Log("错误刀光类型");
                break;
        }
        return obj;
    }

    public Vector3 GetLocPosition(DaoGuangType Type)
    {
        // Uses the same type-to-slot mapping as GetEulerAngles but returns local positions;
        // unmatched types also return Vector3.one.
        Vector3 obj = Vector3.one;
        switch (Type)
        {
            case DaoGuangType.left:
                obj = LeftLocPostion;
                break;
            case DaoGuangType.Right:
                obj = RightLocPostion;
                break;
            case DaoGuangType.LeftUp:
                obj = LeftUpLocPostion;
                break;
            case DaoGuangType.RightUp:
                obj = RightUpLocPostion;
                break;
            case DaoGuangType.LeftDown:
                obj = LeftDownLocPostion;
                break;
            case DaoGuangType.RightDown:
                obj = RightDownLocPostion;
                break;
            default:
                Debug.Log("错误刀光类型");
                break;
        }
        return obj;
    }

    /// <summary>
    /// Each getter exposes one slot's control flag, which pairs with the position and angles
    /// returned above for the same DaoGuangType.
    /// </summary>
    public bool isNeedControlLeft()
    {
        return NeedControlLeft;
    }

    public bool isNeedControlRight()
    {
        return NeedControlRight;
    }

    public bool isNeedControlLeftDown()
    {
        return NeedControlLeftDown;
    }

    public bool isNeedControlRightDown()
    {
        return NeedControlRightDown;
    }

    public bool isNeedControlLeftUp()
    {
        return NeedControlLeftUp;
    }

    public bool isNeedControlRightUp()
    {
        return NeedControlRightUp;
    }

    public DaoGuangMode GetCurDaoGuangMode()
    {
        return CurMorenDaoGuangMode;
    }

    public void SetJieSuanDaoGuang()
    {
        // The show-prefab component is optional; if it is present, it is switched to the Result
        // variant before any transform is changed.
        var temp = GetComponent<DaoGuangShowPrefeb>();
        if (temp != null)
        {
            temp.SetNeedShowPrefeb(DaoGuangType.Result);
        }

        // Needs at least one child that has its own child, because GetChild throws otherwise; both
        // are fetched again on every call.
        ErZi = transform.GetChild(0);
        SunZi = transform.GetChild(0).GetChild(0);
        if (BaoDian != null)
        {
            if (NeedPos)
            {
                BaoDian.localPosition = BombResultPos;
            }
            else
            {
                // Fixed fallback offset used whenever NeedPos is off.
                BaoDian.localPosition = new Vector3(0.6f, -0.5f, 3.83f);
            }

            if (NeedRot)
            {
                BaoDian.localEulerAngles = BombResultRota;
            }
            else
            {
                BaoDian.localEulerAngles = Vector3.zero;
            }

            // Scale is only written here and never reset, so a zero BombResultScale keeps whatever
            // scale BaoDian already had.
            if (BombResultScale != Vector3.zero)
            {
                BaoDian.localScale = BombResultScale;
            }
        }

        if (ErZiNeedSca)
        {
            ErZi.localScale = ScaleOnJieSuan;
        }
        else
        {
            ErZi.localScale = Vector3.one;
        }

        if (ErZiNeedPos)
        {
            ErZi.localPosition = PosOnJieSuan;
        }
        else
        {
            ErZi.localPosition = Vector3.zero;
        }

        if (ErZiNeedRot)
        {
            ErZi.localEulerAngles = RotOnJieSuan;
        }
        else
        {
            ErZi.localEulerAngles = Vector3.zero;
        }

        // The grandchild is reset to identity whatever the flags say, so only the first child
        // carries the result-state offset.
        SunZi.localPosition = Vector3.zero;
        SunZi.localScale = Vector3.one;
        SunZi.localEulerAngles = Vector3.zero;

        // Hiding comes last; calling ShowHideOnJieSuanGobj(true) later undoes only this step and
        // leaves the transform changes in place.
        ShowHideOnJieSuanGobj(false);
    }

    public void ShowHideOnJieSuanGobj(bool Show)
    {
        if (HideOnJieSuan == null)
        {
            return;
        }

        for (int i = 0; i < HideOnJieSuan.Count; i++)
        {
            UIViewEx.SetActiveEx(HideOnJieSuan[i], Show);
        }
    }

    public bool isUesrMianBan()
    {
        return NeedOpenMianBan;
    }

    public Vector3 GetKongZhongPos()
    {
        // Without the KongZhong flag a fixed point two units up the Y axis is returned; for
        // example, with KongZhong false the result is (0, 2, 0) even if KongZhongGuai was set.
        if (!KongZhong)
        {
            return new Vector3(0, 2, 0);
        }
        return KongZhongGuai;
    }
}
