/*
 * Copies the chosen local position, rotation and scale from FollowTarget onto this object each
 * time it is enabled, if WorkOnEnable is set; it does not track the target afterwards.
 */
using UnityEngine;

namespace BrireRel
{
    public class FollowTansform : MonoBehaviour
    {
        [Header("跟随目标")]
        [SerializeField]
        Transform FollowTarget;
        [SerializeField]
        bool FollowPos;
        [SerializeField]
        bool FollowRot;
        [SerializeField]
        bool FollowSca;

        [CustomLabel("在 OnEnable 执行")]
        [SerializeField]
        bool WorkOnEnable = true;

        private void OnEnable()
        {
            if (WorkOnEnable)
            {
                // Local values are copied, so world poses match only when both objects share the
                // same parent frame.
                if (FollowPos) transform.localPosition = FollowTarget.localPosition;
                if (FollowRot) transform.localRotation = FollowTarget.localRotation;
                if (FollowSca) transform.localScale = FollowTarget.localScale;
            }
        }
    }
}
