/*
 * Makes a trail's width follow the object's world scale by setting the width multiplier to
 * lossyScale.x every frame, so only the x axis counts. With the hidden curve option on, Awake
 * assigns the serialized width curve and writes back the start width read before it.
 */
using UnityEngine;

/* TrailRenderManager
 * 拖尾管理，使得具有拖尾不会因为世界坐标的缩放而导致拖尾变虚
 */
[RequireComponent(typeof(TrailRenderer))]
public class TrailRenderManager : MonoBehaviour
{
    #region 参数

    private TrailRenderer _curTrailRenderer = null;

    [HideInInspector] [SerializeField] private bool useCurve = false;
    [HideInInspector] [SerializeField] private AnimationCurve curve;
    private float _trailStartWidth = 1;
    private Vector3 WoldSize;

    #endregion

    #region 生命周期

    void Awake()
    {
        _curTrailRenderer = GetComponent<TrailRenderer>();
        if (_curTrailRenderer.startWidth != 0)
        {
            // A start width of zero is ignored, leaving the fallback of 1 to be written back.
            _trailStartWidth = _curTrailRenderer.startWidth;
        }

        if (useCurve)
        {
            _curTrailRenderer.widthCurve = curve;
            // Assigning widthCurve replaces the start width, so the saved value is restored
            // afterwards.
            _curTrailRenderer.startWidth = _trailStartWidth;
        }
    }

    // Update is called once per frame
    void Update()
    {
        WoldSize = this.transform.lossyScale;
        // Example: a parent scaled to 0.5 halves the trail width.
        _curTrailRenderer.widthMultiplier = WoldSize.x;
    }

    #endregion
}
