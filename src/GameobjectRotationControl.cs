/*
 * Turns a model around its vertical axis with horizontal drags, lets it coast after release, and
 * later spins it back to face front. OnDrag rotates the target by the drag delta and stores that
 * step in rotate_Result. Once OnDragEnd sets the Up state, Update keeps applying a shrinking
 * rotate_Result each frame as momentum. OnDrag also stamps lastDragTime and arms canTween, and two
 * seconds after the last drag Update starts a DOTween back to 0 or 360 degrees. SetLimitRote can
 * clamp the angle, and SetCanMove freezes both drag handling and Update.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using BrireRel;


/// <summary>
/// Unity adds a CapsuleCollider when this component is attached to an object that has none.
/// </summary>
[RequireComponent(typeof(CapsuleCollider))]
public class GameobjectRotationControl : MonoBehaviour
{
    [CustomLabel("需要旋转的目标")]
    [SerializeField]
    private Transform target;

    public enum FingerStyle{
        Down,
        Moving,
        Up,
    }
    public FingerStyle current_FingerStyle{ get; protected set; }

    /// <summary>
    /// Degrees applied per drag event; after release, Update decays it toward zero.
    /// </summary>
    float rotate_Result;
    float lastDragTime;

    Tweener backTween;
    /// <summary>
    /// Set by every accepted drag and cleared when the snap-back tween starts, so each drag session
    /// triggers at most one snap-back.
    /// </summary>
    bool canTween;
    float tweenTime;
    float tweenEnd;

    [CustomLabel("需要旋转的速度")]
    [SerializeField]
    public float speed = 0.5f;

    [SerializeField]
    [CustomLabel("回弹速度")]
    public float BackSpeed = 1.0f;

    [Header("摩擦力, 值越大摩擦力越大")]
    [Range(0, 1)]
    public float rotate_Lerp = 0.2f;

    bool CanMove = true;

    int minRote;
    int maxRote; 
    float originalLerp;
    private void Awake()
    {
        // Captured before anything can call SetLerp, so ResetLerp restores the inspector value.
        originalLerp = rotate_Lerp;
        OnReset();
    }
    void OnDisable()
    {
        OnReset();
    }

    void OnDestroy()
    {
        OnReset();
    }

    void OnReset()
    {
        canTween = false;
        rotate_Result = 0f;

        // Falls back to this object's own transform before ResetRotation dereferences target.
        if (target == null)
        {
            target = transform;
        }
        ResetRotation();
       
        if (backTween != null)
        {
            backTween.Kill();
            backTween = null;
        }
    }

    void RestRoleUiModelRoationZero()
    {
        if (target == null)
        {
            return;
        }

        target.localRotation = Quaternion.identity;
    }
    void Update()
    {
        if (!CanMove)
        {
            return;
        }

        float nowTime = Time.realtimeSinceStartup;
        // Uses real time, so the two-second delay ignores Time.timeScale.
        if (nowTime - lastDragTime >= 2f && canTween)
        {
            canTween = false;
            if (backTween != null)
            {
                backTween.Kill();
                backTween = null;
            }
            // The end is 0 or 360, whichever is nearer. Duration grows with the remaining angle
            // and with BackSpeed: at 200 degrees the end is 360, and with BackSpeed 1 the tween
            // lasts 160/360 ≈ 0.44 s, so a larger BackSpeed means a slower return.
            tweenEnd = GetRoationDestion(target.localEulerAngles.y);
            tweenTime = Mathf.Abs(target.localEulerAngles.y - tweenEnd) / 360 * BackSpeed;
            backTween = DOTween.To(() => new Vector3(0, target.localEulerAngles.y, 0), (x) =>
            {
                target.localEulerAngles = x;
            }, new Vector3(0f, tweenEnd, 0), tweenTime).OnComplete(TweenComplete);
        }

        if (current_FingerStyle == FingerStyle.Up && target != null && rotate_Result != 0f)
        {
            // Friction: each frame keeps (1 - rotate_Lerp) of the step, so with 0.2 a step of 10
            // becomes 8, then 6.4; higher values stop the spin sooner.
            rotate_Result = Mathf.Lerp(rotate_Result, 0, rotate_Lerp);
            // Multiplying on the left applies the step about the parent's Y axis.
            target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;

            // Clamping runs only when a range with min below max was set; both limits default to
            // 0, which leaves it off.
            if (minRote < maxRote)
            {
                float oldRote = target.eulerAngles.y;
                // eulerAngles.y lies in 0..360, so angles past 180 are shifted to negatives (330
                // becomes -30) to compare against ranges like -45..45; the write-back also zeroes
                // X and Z.
                if (oldRote > 180)
                {
                    oldRote -= 360;
                }
                float newRote = Mathf.Clamp(oldRote, minRote, maxRote);
                target.eulerAngles = new Vector3(0, newRote, 0);
            }
        }
    }

    private void TweenComplete()
    {
        if (target == null)
        {
            return;
        }
        // Guarantees the target ends exactly on tweenEnd.
        target.localEulerAngles = new Vector3(0f, tweenEnd, 0);
    }

    void OnDragStart()
    {
        current_FingerStyle = FingerStyle.Down;
    }

    void OnDrag(Vector2 delta)
    {
        if (!CanMove)
        {
            return;
        }
        current_FingerStyle = FingerStyle.Moving;

        // Drags are ignored while a snap-back is playing, though the state has already changed to
        // Moving.
        if (backTween != null && backTween.IsActive() && backTween.IsPlaying())
        {
            return;
        }

        if (UICamera.currentTouch == null)
        {
            UICamera.currentTouch = UICamera.controller;
        }
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None; // 禁用ui输入, 只监听gobj 输入响应

        lastDragTime = Time.realtimeSinceStartup;
        canTween = true;
        // Dragging right gives a negative step: a delta.x of 10 with speed 0.5 gives -5 degrees.
        rotate_Result = -1.0f * delta.x * speed;

        if (target != null)
        {
            target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;

            if (minRote < maxRote)
            {
                float oldRote = target.eulerAngles.y;
                if (oldRote > 180)
                {
                    oldRote -= 360;
                }
                float newRote = Mathf.Clamp(oldRote, minRote, maxRote);
                target.eulerAngles = new Vector3(0, newRote, 0);
            }
        }
    }

    void OnDragEnd()
    {
        current_FingerStyle = FingerStyle.Up;
    }

    /// <summary>
    /// For inputs in 0..360, as localEulerAngles.y provides, the remainder equals the input. The
    /// result is then 0 for angles up to 180 and 360 above, so 90 gives 0 and 270 gives 360.
    /// </summary>
    float GetRoationDestion(float nowAngle)
    {
        if (Mathf.Abs(nowAngle % 360) <= 180)
        {
            if (nowAngle % 360 < 0)
            {
                return nowAngle % 360 + nowAngle;
            }
            else {
                return nowAngle - nowAngle % 360;
            }
        }
        else {
            if (nowAngle % 360 < 0)
            {
                return nowAngle % 360 - 360 + nowAngle;
            }
            else {
                return nowAngle + 360 - nowAngle % 360;
            }
        }
    }

    public void SetCanMove(bool isCan)
    {
        CanMove = isCan;
    }

    public void SetLerp(float lerp)
    {
        Inner_SetLerp(lerp);
    }

    public void ResetLerp()
    {
        Inner_SetLerp(originalLerp);
    }

    void Inner_SetLerp(float lerp)
    {
        if (rotate_Lerp != lerp)
        {
            rotate_Lerp = lerp;
        }
    }

    public void ResetRotation()
    {
        target.localRotation = new Quaternion(0,0,0,0);
    }

    /// <summary>
    /// Limits are degrees in the -180..180 form the clamp uses; passing min &gt;= max turns
    /// clamping off.
    /// </summary>
    public void SetLimitRote(int min, int max)
    {
        minRote = min;
        maxRote = max;
    }
}
