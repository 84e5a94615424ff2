/*
 * Pickup that starts the guided missile tool when the object named PlayerNoumenon enters its
 * trigger, then hides itself.
 */
using UnityEngine;

public class GuidMissileStarter : MonoBehaviour
{
    //当引导飞弹与玩家发生碰撞

    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
            ToolManager.sharedToolManager.guidedMissileManager.OnGuideMissile();
            gameObject.SetActive(false);
        }
    }
}
