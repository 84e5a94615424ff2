/*
 * For a grid set to animate smoothly, snaps every child to the local origin when disabled and asks
 * the grid to reposition when enabled, so the layout is replayed from the origin each time it is
 * shown.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class UIGridTweenReplay : MonoBehaviour
{
    [SerializeField]
    UIGrid mTarget;

    void Awake()
    {
        if (mTarget == null) {
            mTarget = transform.GetComponent<UIGrid>();
        }
    }
    
    void OnDisable()
    {
        if (!mTarget.animateSmoothly) return;
        ResetChildPositionToZero();
    }

    void OnEnable()
    {
        if (!mTarget.animateSmoothly) return;
        
        mTarget.repositionNow = true;
    }

    private void ResetChildPositionToZero()
    {
        var _tra = mTarget.transform;
        for (var i = 0; i < _tra.childCount; i++) {
            _tra.GetChild(i).localPosition = Vector3.zero;
        }
    }
}
