using UnityEngine;

public class FlyTrigger : MonoBehaviour
{
    Player playerScript;
    // Start is called before the first frame update
    void Start()
    {
        playerScript = Player.sharedPlayer();
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Debug.LogError("can fly");
            Player.canFly = true;
        }
    }
}
