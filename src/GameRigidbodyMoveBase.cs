/*
 * Drives a Rigidbody set through IniteGameRigidbody, either by assigning its velocity directly or
 * by applying a single force.
 */
using UnityEngine;

public class GameRigidbodyMoveBase : MonoBehaviour
{
    //当前控制角色刚体
    private Rigidbody _CurContralRigidBody;

    //初始化角色刚体
    public void IniteGameRigidbody(Rigidbody curContralRigidBody)
    {
        _CurContralRigidBody = curContralRigidBody;
    }

    //设置刚体速度
    public void SetRigidBodySpeed(Vector3 needSetValue)
    {
        _CurContralRigidBody.velocity = needSetValue;
    }
    public void SetRigidBodyAddSpeed(Vector3 needSetValue)
    {
        // Both linear and angular velocity are cleared first, so the force acts on a body at rest
        // instead of adding to its earlier motion.
        _CurContralRigidBody.velocity = Vector3.zero;
        _CurContralRigidBody.angularVelocity = Vector3.zero;
        _CurContralRigidBody.AddForce(needSetValue);
    }
}
