/*
 * Pooled path coin that spins its first child and returns itself to the pool once its z minus the
 * player's z drops below ObstacleManager.GoSlepDis. When the object named PlayerNoumenon touches
 * it, the coin hides, credits one coin (two during double coin) and plays a pickup particle.
 */
using UnityEngine;

public class CoinTrriger : PathAwareObject
{
    private bool canRoll;
    private float distenceZ;
    // Update is called once per frame
    private void Update()
    {
        if (canRoll)
            transform.GetChild(0).Rotate(new Vector3(0f, 5f, 0f));
        distenceZ = transform.position.z - Player.sharedPlayer().transform.position.z;
        if (distenceZ < ObstacleManager.GoSlepDis)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(this.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
            gameObject.SetActive(false);
            int unitValue = 1;
            if (ToolManager.sharedToolManager.inDoubleCoin == true)
            {
                Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainCoin(2 * unitValue);
            }
            else
            {
                Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainCoin(unitValue);
            }
            Player.sharedPlayer().particleActiveManager.CreateGetCoinParticle(0.15f);
            if (transform.parent != null)
            {
            }
        }
        else
        {
        }
    }

    public override void ResetDatas()
    {
        // Spinning is turned off while the angles are zeroed and then turned back on, so a reused
        // coin starts upright.
        canRoll = false;
        transform.GetChild(0).localEulerAngles = Vector3.zero;
        canRoll = true;
    }
}
