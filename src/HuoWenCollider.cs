/*
 * A spinning pickup that, on contact with the player body, hides itself, credits the serialized
 * BaseHuoWen amount and spawns a particle; it returns to the pool once it is far enough behind the
 * player.
 */
using UnityEngine;

public class HuoWenCollider : PathAwareObject
{
    bool canRoll = false;
    private float distenceZ = 0;
    [SerializeField]
    int BaseHuoWen;
    /// <summary>
    /// While canRoll is true, the first child turns 5 degrees around Y each frame, so the spin
    /// speed depends on frame rate.
    /// </summary>
    void Update()
    {
        if (canRoll)
        {
            transform.GetChild(0).Rotate(new Vector3(0, 5, 0));
        }
        distenceZ = transform.position.z - Player.sharedPlayer().transform.position.z;
        if (distenceZ < ObstacleManager.GoSlepDis)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
        }
    }

  

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            gameObject.SetActive(false);
            Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainHuoWen(BaseHuoWen);
            Player.sharedPlayer().particleActiveManager.CreateGetHuoWenParticle(0.15f);
            if (this.transform.parent != null)
            {
            }
        }
    }

    /// <summary>
    /// Zeroes the first child's rotation, then enables spinning.
    /// </summary>
    public override void ResetDatas()
    {
        canRoll = false;
        transform.GetChild(0).localEulerAngles = Vector3.zero;
        canRoll = true;
    }
}
