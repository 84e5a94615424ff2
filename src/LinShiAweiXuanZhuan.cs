/*
 * Spins a transform, its own by default, about local Y at speed degrees per second once Active has
 * reset its rotation.
 */
using UnityEngine;

/// <summary>
/// 预览模型的临时旋转：Active 后让目标绕 Y 轴匀速转动
/// </summary>
public class LinShiAweiXuanZhuan : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float speed = 30f;

    private bool isActive;

    public void Active()
    {
        if (target == null)
        {
            target = transform;
        }
        target.localEulerAngles = Vector3.zero;
        isActive = true;
    }

    void Update()
    {
        if (isActive)
        {
            // At speed 30 and a 0.02 s frame, each step turns 0.6 degrees.
            target.localRotation *= Quaternion.Euler(0f, speed * Time.deltaTime, 0f);
        }
    }
}
