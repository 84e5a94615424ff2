/*
 * In Awake, lowers one Transform by a fixed 80 units, defaulting to this object's own Transform.
 */
using UnityEngine;

public class MiniGameShiPei : MonoBehaviour {
    /// <summary>
    /// This value is added to local y, so a negative number moves the Transform down.
    /// </summary>
    float MoveDownYPos = -80;

    [SerializeField]
    Transform TranMoveDown;

    private void Awake() {
        if(TranMoveDown==null)
            TranMoveDown=transform;
        MiniProUpRefresh();
    }

    protected virtual void MiniProUpRefresh() {
        TranMoveDown.localPosition = new Vector3(TranMoveDown.localPosition.x, TranMoveDown.localPosition.y + MoveDownYPos, TranMoveDown.localPosition.z);
    }
}
