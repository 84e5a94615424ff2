/*
 * Rotates a model around its local y axis from NGUI drag events and keeps it spinning with
 * decaying speed after release. Two seconds after the last accepted drag, it tweens the model to
 * the nearest whole turn. Drags are accepted only while the Animator is in an idle state or
 * CanMove is set, and they are ignored while the snap tween plays. Notifications registered in
 * Start show, hide or reset the target.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;
 
//This script is used to rotate a Player using a sliding operation like Devil May Cry.
//Remarks:
//      1.This script depends on the NGUI plugin;
//      2.To use this script, the object being operated must first have a BoxCollider and a UIDragObject components.
public class PlayRoation : MonoBehaviour
{
    //旋转量
    private float rotate_Result;

    #region 变量
    //要操作的对象
    [SerializeField]
    private Transform target = null;
    //摩擦力。0:完全没有摩擦；1:最大摩擦。
    //注：值越大，摩擦力越强。
    [Range(0,1)]
    [Header("摩擦力, 0脚底丝般顺滑， 1能把小明脚皮都摩掉")]
    [HideInInspector]
    public float rotate_Lerp = 0.2f;
    //旋转灵敏度
    private float speed = 0.5f;
    //旋转状态
    public FingerStyle current_FingerStyle { get; protected set; } = FingerStyle.Down;
    #endregion
    /// <summary>
    /// canTween is raised by each accepted drag and cleared when a snap starts, so Update runs one
    /// snap per idle period measured from lastDragTime.
    /// </summary>
    private float lastDragTime;
    private Tweener backTween;
    private bool canTween;
    private float tweenTime;
    private float tweenEnd;
    private Animator anim;
    private const string idle = "idle";
    private const string idleNoWeapon = "idleNoWeapon";
    /// <summary>
    /// When true, drags rotate the model in any animator state; it is set by Init or SetisCanMove.
    /// </summary>
    private bool CanMove = false;


    #region 周期函数
    void Start()
    {
        canTween = true;
        NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_ROLE_PAGE_MODEL_SHOW, RoleModelShow);
        NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_ROLE_PAGE_MODEL_HIDE, RoleModelHide);
        NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_ROLE_PAGE_MODEL_REST_ROTATION, RestRoleUiModelRoationZero);
        if (target == null)
        {
            //默认取第1个child。
            target = transform.GetChild(0);
            //判断target是不是Player。
            if (target.GetComponentsInChildren<Animator>(false).Length == 0)
            {
                Debug.LogWarning("该节点target:" + target.name + " 不是Player模型,旋转功能可能会失效", target.gameObject);
            }

        }

        // This searches inactive children too, unlike the warning check above, which counts only
        // active Animators.
        anim = target.GetComponentInChildren<Animator>(true);
    }

    /// <summary>
    /// Replaces the target and its Animator; PCanMove defaults to false, so a call without it also
    /// resets CanMove.
    /// </summary>
    public void Init(Transform target, bool PCanMove = false)
    {
        this.target = target;

        CanMove = PCanMove;

        anim = target.GetComponentInChildren<Animator>(true);

    }

    private void RestRoleUiModelRoationZero()
    {
        if (target == null) { return; }
        target.localRotation = Quaternion.identity;
    }

    private void RoleModelShow()
    {
        if (target == null) { return; }
        target.gameObject.SetActive(true);
    }
    private void RoleModelHide()
    {
        if (target == null) { return; }
        target.gameObject.SetActive(false);
    }

    void Update()
    {
        // lastDragTime starts at 0 and Start sets canTween, so one snap also runs without any
        // drag.
        if (Time.realtimeSinceStartup - lastDragTime >= 2.0f && canTween)
        {
            canTween = false;
            if (backTween != null){
                backTween.Kill();
            }
            tweenEnd = GetRoationDestion(target.localEulerAngles.y);
            // The duration is one second per full turn of distance: from y = 250 the end is 360,
            // so 110 degrees take about 0.31 s.
            tweenTime = Mathf.Abs(target.localEulerAngles.y - tweenEnd) / 360 * 1f;
            backTween = DOTween.To(() => target.localEulerAngles,
                    x => target.localEulerAngles = x, new Vector3(0, tweenEnd, 0), tweenTime)
                .OnComplete(TweenComplete);
        }
        // After release, the last drag step is reapplied each frame while Lerp shrinks it; with
        // rotate_Lerp at 0.2, a step of 10 becomes 8, then 6.4.
        if (current_FingerStyle == FingerStyle.Up && target != null && rotate_Result != 0)
        {
            //当手指离开屏幕及平滑的把当前的旋转值降到0。
            rotate_Result = Mathf.Lerp(rotate_Result, 0, rotate_Lerp);

            //用上一帧的旋转量去设置Player的旋转
            target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;
        }
    }

    private void TweenComplete()
    {
        if (target == null) { return; }
        target.localEulerAngles = new Vector3(0, tweenEnd, 0);
    }
    #endregion
    #region 拖拽函数
    //缓慢拖拽
    void OnDragStart()
    {
        //开始是按下的状态
        current_FingerStyle = FingerStyle.Down;
    }

    //拖拽时
    void OnDrag(Vector2 delta)
    {
        //是拖动状态
        current_FingerStyle = FingerStyle.Moving;
        // Drags do nothing while the snap tween plays, although the state has already been set to
        // Moving.
        if ((backTween != null) && backTween.IsPlaying()) { return; }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName(idle) || (anim.GetCurrentAnimatorStateInfo(0).IsName(idleNoWeapon) || CanMove))
        {
            //按照NGUI控件的说明要有这一句。
            if (UICamera.currentTouch == null) { UICamera.currentTouch = UICamera.controller; }
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            // Only accepted drags postpone the snap and re-arm it.
            lastDragTime = Time.realtimeSinceStartup;
            canTween = true;
            //计算旋转量，其中包含旋转的方向(正负值代表对应的方向)，旋转的灵敏度
            rotate_Result = -1 * delta.x * speed;

            //如果为空就不执行下列代码
            if (target != null)
            {
                target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;
            }
        }
    }

    //结束拖动时
    void OnDragEnd()
    {
        //是松开状态
        current_FingerStyle = FingerStyle.Up;
    }
    #endregion

    /// <summary>
    /// Returns the nearest multiple of 360 for angles from 0 to 360, the range localEulerAngles.y
    /// reports: 120 maps to 0 and 250 maps to 360, so the tween from 250 turns forward instead of
    /// back through 0.
    /// </summary>
    private float GetRoationDestion(float nowAngle)
    {
        if (Mathf.Abs(nowAngle % 360) <= 180)
        {
            if (nowAngle % 360 < 0)
            {
                return nowAngle % 360 + nowAngle;
            }
            else
            {
                return nowAngle - (nowAngle % 360);
            }

        }
        else
        {
            if (nowAngle % 360 < 0)
            {
                return nowAngle % 360 - 360 + nowAngle;
            }
            else
            {
                return nowAngle + (360 - (nowAngle % 360));
            }

        }
    }

    public void SetisCanMove(bool isZhuan)
    {
        CanMove = isZhuan;
    }

    /// <summary>
    /// The state is Down at drag start, Moving during drags and Up after release; only Up lets
    /// Update apply the leftover spin.
    /// </summary>
    public enum FingerStyle
    {
        Down,
        Moving,
        Up
    }
}
