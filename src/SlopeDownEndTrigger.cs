/*
 * When the object named PlayerNoumenon enters this trigger and the trigger sits below world z 50,
 * it takes the second prefab name of the current level from the object pool and hands it back 0.1
 * s later.
 */
using UnityEngine;
using System.Collections;

public class SlopeDownEndTrigger : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon" && gameObject.transform.position.z < 50)
        {
            StartCoroutine("FristPreloadRoad");
        }
    }
    private IEnumerator FristPreloadRoad()
    {
        yield return new WaitForSeconds(0.1f);

        // The ObstacleManager is read from the road follower's child at index 1.
        var nameList = Player.sharedPlayer().roadFollower.transform.GetChild(1).GetComponent<ObstacleManager>().GetCurrentLvPrefanbName();

        // With fewer than two names nothing is fetched, and a fetched object goes back to the pool
        // after a 0.1 s delay.
        if (nameList.Count > 1)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool(nameList[1], (obj) =>
            {
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(obj, 0.1f);
            }, transform, transform,true,false);
        }
    }
}
