/*
 * Tilts this object briefly when its lane-switch or swim-up methods run, plays a reusable
 * turn-around animation, and fades the child skinned mesh's materials while blinking. Awake
 * subscribes to NotificationCenter and builds the paused turn-back sequence. isTurningBack is set
 * by turnBack and cleared when that sequence completes; while it is set, the tilt methods do
 * nothing, so they don't fight the turn. Update drives the blink by calling FlashUpdate each
 * unpaused frame while blinkDuration is non-negative, and EndBlink restores full alpha.
 */
using UnityEngine;
using DG.Tweening;

public class SwitchLaneParticleTurner : MonoBehaviour
{
    /// <summary>
    /// Yaw in degrees for a lane-switch tilt: onSwitchLeft uses -maxAngle and onSwitchRight uses
    /// +maxAngle.
    /// </summary>
    public float maxAngle = 15.0f;
    public float maxAngleUpwards = 15.0f;
    public float maxSwimDownShrinkScale = 1.0f;

    // How long it takes to reset back to zero after switching lane, compared to the time it takes to switch lanes
    public float timeFactor = 3.0f;

    /// <summary>
    /// Roll in degrees paired with maxAngle: left uses +maxRoll and right uses -maxRoll.
    /// </summary>
    public float maxRoll;
    public float maxAngleSwimDownEnd;

    Sequence turnBackSeq;
    /// <summary>
    /// True from turnBack until turnBackSeq completes.
    /// </summary>
    bool isTurningBack;
    float turningBackTime = 30.0f;
    float turningBackDuration;

    SkinnedMeshRenderer skinnedRenderer;

    /// <summary>
    /// A negative value means not blinking; StartBlink sets it to 0, and Update then counts up and
    /// flashes.
    /// </summary>
    float blinkDuration = -1.0f;
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWIMUP_RISE);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_START_BLINK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_END_BLINK);


        // setting up turn-back sequence

        turnBackSeq = DOTween.Sequence();

        turnBackSeq.OnComplete(turnBackComplete);

        // With auto-kill off and the sequence paused, it survives completion, so turnBack can
        // restart it any number of times.
        turnBackSeq.SetAutoKill(false);
        turnBackSeq.Pause();

        Vector3 rot = new Vector3(-30, -170, 0.0f);

        // Three steps, 1.4 s in total: turn to Euler (-30, -170, 0) in 0.2 s, hold there for 1.0 s
        // because the target is unchanged, then return to zero in 0.2 s. The first step's
        // completion posts the expression notification.
        turnBackSeq.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, rot, 0.2f)
            .OnComplete(showExpression));
        turnBackSeq.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, rot, 1.0f).SetEase(Ease.Linear));
        turnBackSeq.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, Vector3.zero, 0.2f).SetEase(Ease.Linear));





        // The alpha methods rely on this renderer, so a skinned mesh must exist under this object.
        skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
    }


    void Update()
    {
        if (Player.sharedPlayer() == null)
            return;

        if (Player.sharedPlayer().isPause)
        {
            return;
        }

        turningBackDuration += Player.dt;

        if (turningBackDuration >= turningBackTime)
        {
            turningBackDuration = 0;
        }

        if (blinkDuration >= 0)
        {
            blinkDuration += Player.dt;
            // The fade phase comes from Time.time, not from blinkDuration.
            FlashUpdate(0.2f);
        }

    }


    void showExpression()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_BLINK);
    }

    void turnBackComplete()
    {
        isTurningBack = false;
    }

    void turnBack()
    {
        // 变身、死亡动画或者在下落的时候不执行这个
        if (Player.sharedPlayer().jinxSpeedManager.isAccelerator 
            || Player.sharedPlayer().inDieAnimation 
            || Player.sharedPlayer().GetComponent<TunnelSideGameManager>().GetIsInTunnel())
            return;

        isTurningBack = true;
        // Restart rewinds the sequence and plays it from the start even when it is mid-play, so a
        // repeat call begins the turn again.
        turnBackSeq.Restart(true, -1);
    }


    void onSwitchLeft()
    {
        if (!enabled)
            return;

        if (isTurningBack)
        {
            return;
        }

        // relative rotate quaternion
        Sequence sequence = DOTween.Sequence();

        // Tilt out, then back to identity, each step taking leftRightTime / timeFactor; with
        // leftRightTime 0.3 and timeFactor 3 that is 0.1 s out and 0.1 s back.
        sequence.Append(transform.DOLocalRotateQuaternion(Quaternion.Euler(0, -maxAngle, maxRoll), Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
        sequence.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, Vector3.zero, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));

    }

    void onSwitchRight()
    {
        if (!enabled)
            return;

        if (isTurningBack)
        {
            return;
        }

        Sequence sequence = DOTween.Sequence();
        // relative rotate quaternion
        sequence.Append(transform.DOLocalRotateQuaternion(Quaternion.Euler(0, maxAngle, -maxRoll), Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));

        sequence.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, Vector3.zero, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
    }

    void onSwimup()
    {
        if (!enabled)
            return;

        if (isTurningBack)
        {
            return;
        }

        // Pitches up by maxAngleUpwards with the same timing as a lane switch, then returns to
        // zero.
        Sequence sequence = DOTween.Sequence();
        // relative rotate quaternion
        sequence.Append(transform.DOLocalRotateQuaternion(Quaternion.Euler(maxAngleUpwards, 0, 0), Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));

        sequence.Append(DOTween.To(() => transform.localRotation, x => transform.localRotation = x, Vector3.zero, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));

        sequence.Play();
    }
    /// <summary>
    /// Over swimDownTransitionTime, moves this object's local y to 0, keeping x and z as they were
    /// when called.
    /// </summary>
    void onSwimDownEnd()
    {
        if (!enabled)
            return;


        // interpolate local vector
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, new Vector3(transform.localPosition.x, 0, transform.localPosition.z), Player.sharedPlayer().swimDownTransitionTime).SetEase(Ease.Linear);

        // A fixed descendant of the player, found by child indices, is eased back to zero offset
        // over the same time; reordering the player's hierarchy changes which object this reaches.
        Transform tempTra = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);

        // reset offset
        DOTween.To(() => tempTra.localPosition, x => tempTra.localPosition = x, Vector3.zero, Player.sharedPlayer().swimDownTransitionTime).SetEase(Ease.Linear);

    }

    public void FlashUpdate(float duration)
    {
        // PingPong makes val cycle 0→1→0 every 2×duration; with a duration of 0.2 and Time.time at
        // 0.3, PingPong gives 0.1, val is 0.5, and alpha is Lerp(1, 0.2, 0.5) = 0.6.
        float val = Mathf.PingPong(Time.time, duration) / duration;
        for (int i = 0; i < skinnedRenderer.materials.Length; i++)
            skinnedRenderer.materials[i].SetFloat("_Alpha", Mathf.Lerp(1, 0.2f, val));
    }

    public void StartBlink()
    {
        blinkDuration = 0.0f;
    }

    public void EndBlink()
    {
        // Stopping Update's flashing before the reset keeps the next frame from overwriting the
        // opaque alpha.
        blinkDuration = -1.0f;

        for (int i = 0; i < skinnedRenderer.materials.Length; i++)
            skinnedRenderer.materials[i].SetFloat("_Alpha", 1.0f);
    }

    /// <summary>
    /// While a blink is active, the next unpaused frame overwrites this alpha.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        for (int i = 0; i < skinnedRenderer.materials.Length; i++)
            skinnedRenderer.materials[i].SetFloat("_Alpha", alpha);
    }
}
