/*
 * Applies a rotation and position delivered by notification to the assigned camera transform, and
 * copies both into the player's follow camera origin values so the follow logic starts from the
 * same pose.
 */
using UnityEngine;

public class ChangeMainCamera : MonoBehaviour
{
    [SerializeField]
    private Transform MainCamera;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_MainCameraRot);
    }
    private void NotifyChangeMainCameraRot(Notification notifyData)
    {
        // Both keys must be present and hold boxed Vector3 values, or the lookup or the cast
        // throws.
        Vector3 MCamaraRotion = (Vector3)notifyData.data["MCamaraRotion"];
        Vector3 MCamaraPos = (Vector3)notifyData.data["MCamaraPos"];
        ChangeMainCameraRot(MCamaraRotion);
        ChangeMainCameraPos(MCamaraPos);
    }

    private void ChangeMainCameraRot(Vector3 _rot)
    {
        MainCamera.localEulerAngles = _rot;
        Player.sharedPlayer().cameraManager.followCamera.maiCameraOriginAngle = _rot;
    }
    private void ChangeMainCameraPos(Vector3 _Pos)
    {
        MainCamera.localPosition = _Pos;
        Player.sharedPlayer().cameraManager.followCamera.maiCameraOriginPostion = _Pos;
    }
}
