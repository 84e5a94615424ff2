/*
 * Makes the camera follow the target given to IniteMainCameraContral. Each LateUpdate it eases
 * toward the point 2 up and 10 behind in the target's local space over about 0.3 s, then turns to
 * face the target.
 */
using UnityEngine;

public class GameMainCamraManager : MonoBehaviour
{
    [SerializeField]
    private Animation CameraAnimaitons;
    private Transform _PlayerTarget;

    //第三遍观察者属性:
    float smoothTime = 0.3f;
    Vector3 velocity = Vector3.zero;
    Vector3 MainCameraParentTranformPos = new Vector3(0, 2, -10);

    public void IniteMainCameraContral(Transform playerTarget)
    {
        _PlayerTarget = playerTarget;
    }

    void LateUpdate()
    {

        Vector3 BackForPos = _PlayerTarget.TransformPoint(MainCameraParentTranformPos);

        this.transform.position = Vector3.SmoothDamp(this.transform.position, BackForPos, ref velocity, smoothTime);

        this.transform.LookAt(_PlayerTarget);
    }
}
