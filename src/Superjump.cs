/*
 * Attaches a loaded effect prefab to this object, and when the player's body enters its trigger,
 * fetches a pooled trail effect for the player and turns on a scene object's collider. The trail
 * is parented to the player, placed one unit behind on local Z, stored on the player as
 * superJumpEffect, and handed back to the pool after jumpHalfTime seconds.
 */
using UnityEngine;

public class Superjump : MonoBehaviour {

    public float jumpHeight = 10;  
    public float jumpHalfTime = 1;
    private PathAwareObject pathAwareOjbect;

    private GameObject superJumpMagnetTrigger;
    private void Awake()
    {
        ResourceManager.LoadPrefab("particles/Tanbantexiao", (idleEffect) =>
        {
            idleEffect.transform.parent = transform;
            idleEffect.transform.localPosition = Vector3.zero;
            idleEffect.transform.localRotation = Quaternion.identity;
        });
        // Falls back to a PathAwareObject on a parent when this object has none.
        pathAwareOjbect = GetComponent<PathAwareObject>();
        if (pathAwareOjbect == null)
        {
            pathAwareOjbect = GetComponentInParent<PathAwareObject>();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the collider named PlayerNoumenon starts the effect; any other collider is ignored.
        if (other.gameObject.name == "PlayerNoumenon")
        {
                ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/tanban_juesetuowei", (gameobject) => {
                    Player.sharedPlayer().superJumpEffect = gameobject;
                    Player.sharedPlayer().superJumpEffect.transform.parent = Player.sharedPlayer().transform;
                    Player.sharedPlayer().superJumpEffect.transform.localPosition = new Vector3(0, 0, -1);
                    Player.sharedPlayer().superJumpEffect.transform.localRotation = Quaternion.identity;
                    ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(Player.sharedPlayer().superJumpEffect,jumpHalfTime);

                    // The scene search by name runs only the first time, and the result is cached
                    // for later triggers.
                    if (superJumpMagnetTrigger == null)
                    {
                        superJumpMagnetTrigger = GameObject.Find("SuperjumpMagnetTrigger").gameObject;
                    }
                    superJumpMagnetTrigger.GetComponent<Collider>().enabled = true;
                });


        }
    }
    



}
