/*
 * Wanders around the start position: on each loop, the tween lerps from the previous target to a
 * new random one.
 */
using UnityEngine;

/// <summary>
/// 在起始位置附近随机飘动：每个周期（duration）从当前位置移动到 range 范围内的一个新的随机位置
/// </summary>
public class TweenPosRandom : UITweener
{
    public Vector3 range = Vector3.one;

    private Vector3 origin;
    private Vector3 from, to;
    private float lastFactor;

    protected override void Start()
    {
        // Forced to loop so the factor keeps wrapping back, which OnUpdate uses as the cue to pick
        // a new target.
        style = Style.Loop;
        origin = transform.localPosition;
        to = origin;
        NextTarget();
        base.Start();
    }

    private void NextTarget()
    {
        from = to;
        // Each axis is picked within plus or minus range: with range (1, 0, 0) only x moves, by up
        // to 1 either way.
        to = origin + new Vector3(Random.Range(-range.x, range.x), Random.Range(-range.y, range.y), Random.Range(-range.z, range.z));
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // A drop in factor means a new loop has begun.
        if (factor < lastFactor)
        {
            NextTarget();
        }
        lastFactor = factor;
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}
